/*
 * Describes a parameterless GET to /school_shop_items/voices and parses the reply as a
 * SchoolShopVoiceItemListResponse.
 */
using System.Collections.Generic;

public class SchoolShopVoiceItemListRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/school_shop_items/voices";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SchoolShopVoiceItemListResponse();
	}
}
