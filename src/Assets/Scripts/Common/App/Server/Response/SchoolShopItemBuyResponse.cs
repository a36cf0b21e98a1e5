/*
 * Reads the result of a school shop purchase out of the server reply, after the base class has
 * applied the common status, asset, user and time fields. It exposes the updated coin item, the
 * bought-items map, the background list and how many costume exchanges remain.
 */
using System.Collections.Generic;
using GameKit;

public class SchoolShopItemBuyResponse : ServerResponse {
	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		UserSchoolShopCoin = dictionary.ConvertToEntity<UserItem>(ValueKey.UserSchoolShopCoin);
		BoughtItemsMap = dictionary.ConvertToEntity<BoughtItemsMap>(ValueKey.BoughtItemsMap);
		UserBackgrounds = dictionary.ConvertToEntityList<UserBackground>(ValueKey.UserBackgrounds);
		ExchangeableCostumeRemainCount = dictionary.Value<int>(ValueKey.ExchangeableCostumeRemainCount);
	}

	public List<UserBackground> UserBackgrounds { get; private set; }

	public UserItem UserSchoolShopCoin { get; private set; }

	public BoughtItemsMap BoughtItemsMap { get; private set; }
	
	public int ExchangeableCostumeRemainCount { get; private set; }
	
	/// <summary>
	/// Each key must match the reply's snake_case field name exactly, since a mismatched key reads
	/// an absent field instead of the intended one.
	/// </summary>
	private class ValueKey {
		public static readonly string UserSchoolShopCoin = "user_school_shop_coin";
		public static readonly string BoughtItemsMap = "bought_items_map";
		public static readonly string UserBackgrounds = "user_backgrounds";
		public static readonly string ExchangeableCostumeRemainCount = "exchangeable_costume_remain_count";
	}
}
