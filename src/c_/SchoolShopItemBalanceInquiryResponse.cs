/*
 * Reads the user's school shop coin balance as a single UserItem from user_school_shop_coin.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class SchoolShopItemBalanceInquiryResponse : ServerResponse
{
	#region property
	public UserItem UserSchoolShopCoin { get; private set; }
	#endregion

	#region initialize
	#region key
	class ValueKey
	{
		public static readonly string UserSchoolShopCoin = "user_school_shop_coin";
	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		// This is the only field parsed; nothing else from the payload is kept.
		this.UserSchoolShopCoin = dictionary.ConvertToEntity<UserItem>(ValueKey.UserSchoolShopCoin);
	}
	#endregion
}
