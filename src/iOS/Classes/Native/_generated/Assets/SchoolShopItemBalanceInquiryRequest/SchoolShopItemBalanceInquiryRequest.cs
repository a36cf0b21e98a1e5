/*
 * Describes a parameterless GET to /school_shop_items/balance_inquiry and parses the reply as a
 * SchoolShopItemBalanceInquiryResponse.
 */
using System.Collections.Generic;

public class SchoolShopItemBalanceInquiryRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/school_shop_items/balance_inquiry";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SchoolShopItemBalanceInquiryResponse();
	}
}
