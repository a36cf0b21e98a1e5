/*
 * Lists background items in the school shop and indexes their events by Id. From each item's
 * background it collects icon asset codes for every time type into LazyAssetCodes. It also builds
 * a deduplicated list of term names for event backgrounds.
 */
using System.Collections;
using System.Collections.Generic;

public class SchoolShopBackgroundItemListResponse : ServerResponse
{
	#region property
	public List<SchoolShopItem> SchoolShopItems { get; private set; }
	public Dictionary<int, EventInfo> EventInfos { get; private set; }
	public BoughtItemsMap BoughtItemsMap { get; private set; }
	public List<UserBackground> UserBackgrounds { get; private set; }
	public List<string> BackgroundTermNames { get; private set; }
	#endregion

	#region initialize
	#region key
	class ValueKey
	{
		public static readonly string SchoolShopItems = "school_shop_items";
		public static readonly string Events = "events";
		public static readonly string BoughtItemsMap = "bought_items_map";
		public static readonly string UserBackgrounds = "user_backgrounds";
	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		var assetCodes = new List<string>();
		this.SchoolShopItems = dictionary.ConvertToEntityList<SchoolShopItem>(ValueKey.SchoolShopItems);
		var _eventInfos = dictionary.ConvertToEntityList<EventInfo>(ValueKey.Events);
		this.EventInfos = new Dictionary<int, EventInfo>();
		// Keeps the first event for each Id; later duplicates are dropped instead of making Add
		// throw.
		foreach (var _eventInfo in _eventInfos)
		{
			if (!this.EventInfos.ContainsKey(_eventInfo.Id))
			{
				this.EventInfos.Add(_eventInfo.Id, _eventInfo);
			}
		}
		this.BoughtItemsMap = dictionary.ConvertToEntity<BoughtItemsMap>(ValueKey.BoughtItemsMap);
		this.UserBackgrounds = dictionary.ConvertToEntityList<UserBackground>(ValueKey.UserBackgrounds);

		this.BackgroundTermNames = new List<string>();
		this.SchoolShopItems.ForEach(_item =>
		{
			var background = _item.Content.Background;
			// 背景は複数あるのでループ
			foreach (var timeTypeEnum in background.AllTimeTypes)
			{
				assetCodes.Add(background.TimeTypeIconAssetCode(timeTypeEnum));
			}
			// イベント背景用の条件分岐
			if (background.IsEventBackground)
			{
				// The background's EventId must be present in EventInfos; an event missing from
				// the events list throws KeyNotFoundException.
				var _eventInfo = this.EventInfos[background.EventId];
				var termName = TermUtil.TermName(_eventInfo.EndedAt);
				// Term names stay in first-seen order, so two event backgrounds whose events end
				// in the same term add only one name.
				if (!this.BackgroundTermNames.Contains(termName))
				{
					this.BackgroundTermNames.Add(termName);
				}
			}
		}
		);

		this.LazyAssetCodes =assetCodes;
	}
	#endregion

}
