/*
 * Describes a parameterless GET to /school_shop_items/backgrounds and parses the reply as a
 * SchoolShopBackgroundItemListResponse.
 */
using System.Collections.Generic;

public class SchoolShopBackgroundItemListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/school_shop_items/backgrounds";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SchoolShopBackgroundItemListResponse();
	}
}
