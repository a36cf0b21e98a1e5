/*
 * Builds a gacha from a server dictionary. Initialize reads the scalar fields, then helpers turn
 * the string-keyed price, ratio and ticket maps into int-keyed dictionaries. Last, it picks the
 * single-draw tickets out of the ticket map into three cached fields. The ticket accessors return
 * those cached items only for a single draw. Asset code getters query AssetCodeMap on every call,
 * and the min and max execute counts come from the price map keys, so all of these need Initialize
 * to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using GameKit;
using System;

public class Gacha : IEntity
{
	public enum PlayType
	{
		Unknown,
		Execution,
		CardChange,
		Animation
	}

	public static class SpriteName
	{
		public static readonly string ExecuteSpecifiedGachaTicketButtonSpriteName = "btn_ticketGacha";
	}

	private static class AssetCodeKey
	{
		public static readonly string Eyecatch = "eyecatch";
		public static readonly string NextAnnounce = "next_announce";
		public static readonly string Banner = "banner";
		/// <summary>
		/// Formatted with an execute count, so 10 gives "pop10", which PopTextureAssetCode then
		/// looks up.
		/// </summary>
		public static readonly string PopFormat = "pop{0}";
		public static readonly string Background = "background";
		public static readonly string Logo = "logo";
	}

	private static class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string TabTitle = "tab_title";
		public static readonly string CardBoxTypeId = "card_box_type_id";
		public static readonly string Paid = "paid";
		public static readonly string HasDetail = "has_detail";
		public static readonly string HelpUrl = "help_url";
		public static readonly string ExecuteCountPriceMap = "execute_count_price_map";
		public static readonly string RareTypeIdRatioMap = "rare_type_id_ratio_map";
		public static readonly string RareTypeIdRatioStrMap = "rare_type_id_ratio_str_map";
		public static readonly string ReplacesCoinGacha = "replaces_coin_gacha?";
		public static readonly string SelectableCharacterIds = "selectable_character_ids";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string TimeLimit = "time_limit";
		public static readonly string ExecuteCountUsableGachaTicketsMap = "execute_count_usable_gacha_tickets_map";
	}

	public static class ExecuteCount
	{
		/// <summary>
		/// The ticket map is searched only under this key, and the ticket accessors return an item
		/// only for this count.
		/// </summary>
		public static readonly int Single = 1;
	}

	/// <summary>
	/// Price and message for one execute count; it forms the values of ExecuteCountPriceMap.
	/// </summary>
	public class ExecuteInfo : IEntity
	{
		private static class ValueKey
		{
			public static readonly string Price = "price";
			public static readonly string Message = "message";
		}

		public int Price { get; set; }
		public string Message { get; set; }

		public void Initialize (IDictionary dictionary)
		{
			Price = dictionary.Value<int>(ValueKey.Price);
			Message = dictionary.Value<string>(ValueKey.Message);
		}
	}

	/// <summary>
	/// Declared const rather than static readonly, so they can serve as switch case labels.
	/// </summary>
	public static class RareTypeId
	{
		public const int N = 1;
		public const int HN = 2;
		public const int R = 3;
		public const int SR = 4;
		public const int UR = 5;
		public const int MR = 6;

		public const int LIMITED_CD_VOL4_SR = 1004;
	}

	public int Id { get; set;}
	public string Name { get; private set; }
	public string Description { get; set; }
	public string TabTitle { get; set; }
	public int CardBoxTypeId { get; private set; }
	public bool Paid { get; set; }
	public bool HasDetail { get; set; }
	public string HelpUrl { get; set; }
	/// <summary>
	/// Keyed by execute count parsed from the string keys; stays null when the dictionary has no
	/// such map.
	/// </summary>
	public Dictionary<int, ExecuteInfo> ExecuteCountPriceMap { get; private set; }
	/// <summary>
	/// Keyed by parsed rare type id; null when the key is absent, and likewise for the string
	/// version below.
	/// </summary>
	public Dictionary<int, int> RareTypeIdRatioMap { get; private set; }
	public Dictionary<int, string> RareTypeIdRatioStrMap { get; private set; }
	public bool ReplacesCoinGacha { get; private set; }
	public List<int> SelectableCharacterIds { get; private set; }
	/// <summary>
	/// Kept as the raw strings from the dictionary, not parsed to DateTime.
	/// </summary>
	public string BeganAt { get; private set; }
	public string EndedAt { get; private set; }
	public AssetCodeMap AssetCodeMap { get; private set; }

	public string TimeLimit { get; private set; }

	/// <summary>
	/// Execute count to usable ticket items; after Initialize it is a dictionary even when the
	/// source map is missing.
	/// </summary>
	private Dictionary<int, List<Item>> executeCountUsableGachaTicketsMap;
	/// <summary>
	/// These three stay null unless the single-draw list holds a matching item.
	/// </summary>
	private Item usableURGachaSingleTicket;
	private Item usableSpecifiedGachaSingleTicket;
	private Item usableSelectableURGachaSingleTicket;

	/// <summary>
	/// With keys {1, 10} Min gives 1 and Max gives 10; an empty map makes them throw
	/// InvalidOperationException, and a null map makes them throw as well.
	/// </summary>
	public int MinExcecuteCount { get { return ExecuteCountPriceMap.Min (item => item.Key); } }
	public int MaxExcecuteCount { get { return ExecuteCountPriceMap.Max (item => item.Key); } }

	public string EyecatchTextureAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Eyecatch); } }
	public string LogoTextureAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Logo); } }

	public string PopTextureAssetCode(int executeCount) {
		return AssetCodeMap.AssetCode (string.Format(AssetCodeKey.PopFormat, executeCount));
	}

	public string BannerAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Banner); } }
	public string NextAnnounceAnimationAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.NextAnnounce); } }
	public string BackgroundAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Background); } }

	public bool CharacterSelectable {
		// True only for a non-null, non-empty id list.
		get { return (SelectableCharacterIds != null && SelectableCharacterIds.Count > 0); }
	}

	public Item UsableURGachaTicket(int executeCount)
	{
		// Any count other than 1 gets null, even when the map holds tickets for that count; for
		// example, 10 returns null.
		if (executeCount != ExecuteCount.Single) {
			return null;
		}
		return usableURGachaSingleTicket;
	}

	public Item UsableSpecifiedGachaTicket(int executeCount)
	{
		// Uses the same single-draw rule as UsableURGachaTicket.
		if (executeCount != ExecuteCount.Single) {
			return null;
		}
		return usableSpecifiedGachaSingleTicket;
	}

	public Item UsableSelectableURGachaTicket(int executeCount)
	{
		// Uses the same single-draw rule as UsableURGachaTicket.
		if (executeCount != ExecuteCount.Single) {
			return null;
		}
		return usableSelectableURGachaSingleTicket;
	}

	public void Initialize (IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		TabTitle = dictionary.Value<string>(ValueKey.TabTitle);
		CardBoxTypeId = dictionary.Value<int>(ValueKey.CardBoxTypeId);
		Paid = dictionary.Value<bool>(ValueKey.Paid);
		HasDetail = dictionary.Value<bool>(ValueKey.HasDetail);
		HelpUrl = dictionary.Value<string>(ValueKey.HelpUrl);
		SetExecuteCountPriceMap (dictionary);
		SetRareTypeIdRateMap (dictionary);
		ReplacesCoinGacha = dictionary.Value<bool>(ValueKey.ReplacesCoinGacha);
		SelectableCharacterIds = dictionary.List<int>(ValueKey.SelectableCharacterIds);
		BeganAt = dictionary.Value<string>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<string>(ValueKey.EndedAt);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		TimeLimit = dictionary.Value<string>(ValueKey.TimeLimit);
		// Must run before the scan below, which reads the dictionary this call builds.
		SetExecuteCountUsableGachaTicketsMap(dictionary);
		// Only the list under execute count 1 is scanned; tickets listed for other counts are
		// never cached.
		if (executeCountUsableGachaTicketsMap != null && executeCountUsableGachaTicketsMap.ContainsKey (ExecuteCount.Single)) {
			var items = executeCountUsableGachaTicketsMap [ExecuteCount.Single];
			foreach (var item in items) {
				// The checks run in order, so an item whose Id is a UR ticket id is cached as that
				// ticket even if its Type is SpecifiedGachaSingle. A later item of the same kind
				// overwrites an earlier one, so the last match in the list wins.
				if (item.Id == Item.ItemIds.URGachaTicket) {
					usableURGachaSingleTicket = item;
				} else if (item.Id == Item.ItemIds.SelectableURGachaTicket) {
					usableSelectableURGachaSingleTicket = item;
				} else if (item.Type == Item.ItemType.SpecifiedGachaSingle) {
					usableSpecifiedGachaSingleTicket = item;
				}
			}
		}
	}

	private void SetExecuteCountPriceMap (IDictionary dictionary)
	{
		// Each key is parsed with int.Parse, so a non-numeric key throws FormatException, and two
		// keys that parse to the same int, such as "1" and "01", make Add throw.
		var map = dictionary.ConvertToEntityDictionary<ExecuteInfo> (ValueKey.ExecuteCountPriceMap);
		if (map != null) {
			ExecuteCountPriceMap = new Dictionary<int, ExecuteInfo> ();
			foreach (var kvp in map) {
				ExecuteCountPriceMap.Add (int.Parse (kvp.Key), kvp.Value);
			}
		}
	}

	private void SetRareTypeIdRateMap (IDictionary dictionary)
	{
		// The numeric and string ratio maps are built independently, each only when its key is
		// present; {"4": 30} becomes {4: 30}.
		var map = dictionary.Dictionary<int> (ValueKey.RareTypeIdRatioMap);
		if (map != null) {
			RareTypeIdRatioMap = new Dictionary<int, int> ();
			foreach (var kvp in map) {
				RareTypeIdRatioMap.Add (int.Parse (kvp.Key), kvp.Value);
			}
		}
		var strMap = dictionary.Dictionary<string> (ValueKey.RareTypeIdRatioStrMap);
		if (strMap != null) {
			RareTypeIdRatioStrMap = new Dictionary<int, string> ();
			foreach (var kvp in strMap) {
				RareTypeIdRatioStrMap.Add (int.Parse (kvp.Key), kvp.Value);
			}
		}
	}

	private void SetExecuteCountUsableGachaTicketsMap(IDictionary dictionary)
	{
		// Allocated before the lookup, so the field is an empty dictionary rather than null when
		// the source has no ticket map.
		executeCountUsableGachaTicketsMap = new Dictionary<int, List<Item>> ();
		var map = dictionary.Dictionary<List<object>> (ValueKey.ExecuteCountUsableGachaTicketsMap);
		if (map != null) {
			foreach (var kvp in map) {
				// Each raw list is converted to Item entities; key parsing has the same
				// FormatException and duplicate-key behaviour as the price map.
				executeCountUsableGachaTicketsMap.Add (int.Parse (kvp.Key), EntityExtensions.ConvertToEntityList<Item>(kvp.Value));
			}
		}
	}
}
