/*
 * Sends a unique id to take_over/check_account and parses the reply as a
 * TakeOverCheckAccountResponse.
 */
using System.Collections.Generic;

public class TakeOverCheckAccountRequest : ServerRequest 
{
	private string uniqueId;

	public TakeOverCheckAccountRequest(string uniqueId)
	{
		this.uniqueId = uniqueId;
	}

    public override string RequestPath { get { return "take_over/check_account"; } }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
    	// uniqueId is stored without conversion, so a null value becomes a null entry instead of
    	// throwing as in the other take-over requests.
    	return new Dictionary<string, object>() { { ValueKey.UniqueId, uniqueId } };
    }

	public override ServerResponse CreateResponse()
	{
		return new TakeOverCheckAccountResponse();
	}

	private class ValueKey
	{
		public static readonly string UniqueId = "unique_id";
	}
}
