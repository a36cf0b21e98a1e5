/*
 * Posts the purchase of one school shop item, with its id in the path. An optional background time
 * type is sent as its integer value.
 */
using System.Collections.Generic;

public class SchoolShopItemBuyRequest : ServerRequest
{
	private int id;
	private Background.TimeType? backgroundTimeType;

	public SchoolShopItemBuyRequest(int id, Background.TimeType? backgroundTimeType = null)
	{
		this.id = id;
		this.backgroundTimeType = backgroundTimeType;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/school_shop_items/{0}/buy", id.ToString());
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var param = new Dictionary<string, object>();
		// With no time type the parameters form an empty dictionary, not null, and no
		// background_time_type_id key is sent.
		if (backgroundTimeType != null)
		{
			param.Add(ValueKey.BackgroundTimeTypeId, (int)backgroundTimeType);
		}
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new SchoolShopItemBuyResponse();
	}

	private class ValueKey
	{
		public static readonly string BackgroundTimeTypeId = "background_time_type_id";
	}
}
