/*
 * Sends the id as a string under the query key named key and is answered by an InfoRecentResponse.
 */
using System.Collections.Generic;

public class InfoRecentRequest : ServerRequest
{
	public int id;

	public InfoRecentRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return "path";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.Key, id.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new InfoRecentResponse();
	}
	
	private class ValueKey
	{
		public static readonly string Key = "key";
	}
}
