/*
 * Builds the school shop item listing from a server reply inside AfterInitialize, which the base
 * Initialize calls last. Items, events and units are parsed, and events and units are indexed by
 * id. Items are then split by BGM type into event BGMs and unit songs, and the distinct term names
 * of the event BGMs are collected. Unit logo and BGM icon and audio asset codes are gathered along
 * the way and handed to the base class's LazyAssetCodes rather than loaded with the reply.
 */
using System.Collections.Generic;


public class SchoolShopItemListResponse : ServerResponse
{
	public List<SchoolShopItem> SchoolShopItems { get; private set; }

	public Dictionary<int, EventInfo> EventInfos { get; private set; }

	public Dictionary<int, Unit> Units { get; private set; }

	public UserItem UserSchoolShopCoin { get; private set; }
	
	public BoughtItemsMap BoughtItemsMap { get; private set; }
	
	public List<SchoolShopItem> EventBgms { get; private set; }
	
	public List<SchoolShopItem> UnitSongs { get; private set; }

	public List<string> EventBgmTermNames { get; private set; }

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		// NOTE: バンドル化による効率化
		var assetCodes = new List<string>();

		this.SchoolShopItems = dictionary.ConvertToEntityList<SchoolShopItem>(ValueKey.SchoolShopItems);

		var events = dictionary.ConvertToEntityList<EventInfo>(ValueKey.Events);
		this.EventInfos = new Dictionary<int, EventInfo>();

		// Only the first event for a given id is kept, so a repeated id is dropped rather than
		// making Add throw.
		foreach (var _eventInfo in events)
		{
			if (!this.EventInfos.ContainsKey(_eventInfo.Id))
			{
				this.EventInfos.Add(_eventInfo.Id, _eventInfo);
			}
		}

		var units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
		this.Units = new Dictionary<int, Unit>();

		foreach (var _unit in units)
		{
			// A repeated unit id is skipped before its logo code is queued, so each distinct unit
			// adds one asset code.
			if (!this.Units.ContainsKey(_unit.Id))
			{
				assetCodes.Add(_unit.UnitLogoTextureAssetCode);
				this.Units.Add(_unit.Id, _unit);
			}
		}

		this.UserSchoolShopCoin = dictionary.ConvertToEntity<UserItem>(ValueKey.UserSchoolShopCoin);
		this.BoughtItemsMap = dictionary.ConvertToEntity<BoughtItemsMap>(ValueKey.BoughtItemsMap);

		this.EventBgms = new List<SchoolShopItem>();
		this.UnitSongs = new List<SchoolShopItem>();
		this.EventBgmTermNames = new List<string>();

		// The three lists must exist before this loop because it appends to them. An item whose
		// BGM asset code is null or empty queues no asset codes but is still sorted by type. A
		// type other than EventBgm or UnitSong lands in neither list.
		this.SchoolShopItems.ForEach(_item =>
		{
			var bgm = _item.Content.Bgm;
			if (!string.IsNullOrEmpty(bgm.BgmAssetCode))
			{
				assetCodes.Add(bgm.IconAssetCode);
				assetCodes.Add(bgm.BgmAssetCode);
			}
			switch (bgm.Type)
			{
			case Bgm.BgmType.EventBgm:
				this.EventBgms.Add(_item);
				break;
			case Bgm.BgmType.UnitSong:
				this.UnitSongs.Add(_item);
				break;
			}
		});

		// Each event BGM's TypeModelId must be an id present in EventInfos, or the indexer throws
		// KeyNotFoundException. Term names keep first-seen order without repeats: event BGMs whose
		// events end in terms A, B, A yield [A, B].
		foreach (var _schoolShopItem in this.EventBgms)
		{
			var eventInfo = this.EventInfos[_schoolShopItem.Content.Bgm.TypeModelId];
			var termName = TermUtil.TermName(eventInfo.EndedAt);

			if (!this.EventBgmTermNames.Contains(termName))
			{
				this.EventBgmTermNames.Add(termName);
			}
		}

		// NOTE: ページ遷移後に取ってくる。BGM再生も複数になると順次再生するので、データを取ってから再生順を考えると遅いため
		this.LazyAssetCodes = assetCodes;
	}
	
	private class ValueKey {
		public static readonly string SchoolShopItems = "school_shop_items";
		public static readonly string Events = "events";
		public static readonly string Units = "units";
		public static readonly string UserSchoolShopCoin = "user_school_shop_coin";
		public static readonly string BoughtItemsMap = "bought_items_map";
	}
}
