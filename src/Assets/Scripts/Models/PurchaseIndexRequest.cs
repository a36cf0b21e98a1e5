/*
 * Asks /purchase for the purchase list. It passes the age string unchanged under the query key
 * age, and the reply is a PurchaseIndexResponse.
 */
using System.Collections.Generic;

public class PurchaseIndexRequest : ServerRequest
{
	private string age;

	public PurchaseIndexRequest(string age)
	{
		this.age = age;
	}

	public override string RequestPath
	{
		get
		{
			return "/purchase";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.Age, age },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new PurchaseIndexResponse();
	}

	private class ValueKey
	{
		public static readonly string Age = "age";
	}
}
