/*
 * Describes a parameterless GET to /school_shop_items/costumes and parses the reply as a
 * SchoolShopCostumeItemListResponse.
 */
using System.Collections.Generic;

public class SchoolShopCostumeItemListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/school_shop_items/costumes";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SchoolShopCostumeItemListResponse();
	}
}
