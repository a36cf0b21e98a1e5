/*
 * Fetches /store_url with a parameterless GET and parses the reply as a StoreUrlResponse.
 */
using System.Collections.Generic;

public class StoreUrlRequest : ServerRequest
{
	public override string RequestPath {
		get {
			return "/store_url";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary ()
	{
        return null;
	}

	public override ServerResponse CreateResponse ()
	{
		return new StoreUrlResponse ();
	}
}
