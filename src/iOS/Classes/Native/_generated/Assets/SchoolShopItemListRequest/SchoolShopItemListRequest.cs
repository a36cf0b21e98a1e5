/*
 * Describes a parameterless GET to /school_shop_items and parses the reply as a
 * SchoolShopItemListResponse.
 */
using System.Collections.Generic;

public class SchoolShopItemListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/school_shop_items";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SchoolShopItemListResponse();
	}
}
