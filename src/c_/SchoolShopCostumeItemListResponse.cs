/*
 * Lists costume items in the school shop, indexes the characters by Id, and reads the monthly
 * exchange limit and the remaining count. It collects character and costume icon asset codes into
 * LazyAssetCodes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class SchoolShopCostumeItemListResponse : ServerResponse
{
	#region property
	public List<SchoolShopItem> SchoolShopItems { get; private set; }
	public Dictionary<int, Character> Characters { get; private set; }
	public BoughtItemsMap BoughtItemsMap { get; private set; }
	/// <summary>
	/// The limit and the remaining count are separate ints; nothing here checks the remaining count
	/// against the limit.
	/// </summary>
	public int ExchangeableCostumeCountPerOneMonth { get; private set; }
	public int ExchangeableCostumeRemainCount { get; private set; }

	#endregion

	#region initialize
	#region key
	class ValueKey
	{
		public static readonly string SchoolShopItems = "school_shop_items";
		public static readonly string Characters = "characters";
		public static readonly string BoughtItemsMap = "bought_items_map";
		public static readonly string ExchangeableCostumeCountPerOneMonth = "exchangeable_costume_count_per_one_month";
		public static readonly string ExchangeableCostumeRemainCount = "exchangeable_costume_remain_count";
	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		var assetCodes = new List<string>();
		this.SchoolShopItems = dictionary.ConvertToEntityList<SchoolShopItem>(ValueKey.SchoolShopItems);
		var _characters = dictionary.ConvertToEntityList<Character>(ValueKey.Characters);
		this.Characters = new Dictionary<int, Character>();
		// The first character per Id wins, and its icon code is added only then, so a repeated
		// character adds no second icon.
		foreach (var _character in _characters)
		{
			if (!this.Characters.ContainsKey(_character.Id))
			{
				assetCodes.Add(_character.CharacterUnitIconTextureAssetCode);
				this.Characters.Add(_character.Id, _character);
			}
		}
		this.BoughtItemsMap = dictionary.ConvertToEntity<BoughtItemsMap>(ValueKey.BoughtItemsMap);
		this.ExchangeableCostumeCountPerOneMonth = dictionary.Value<int>(ValueKey.ExchangeableCostumeCountPerOneMonth);
		this.ExchangeableCostumeRemainCount = dictionary.Value<int>(ValueKey.ExchangeableCostumeRemainCount);

		// Costume icons follow character icons in the asset list, one per item even when items
		// share a costume.
		this.SchoolShopItems.ForEach(_item =>
		{
			var costume = _item.Content.Costume;
			assetCodes.Add(costume.IconAssetCode);
		}
		);

		this.LazyAssetCodes =assetCodes;
	}
	#endregion

}
