/*
 * Reads the take-over code setting by requesting /settings/take_over without parameters and parses
 * the reply into a TakeOverByCodeSettingResponse.
 */
using System.Collections.Generic;

public class TakeOverByCodeSettingShowRequest : ServerRequest 
{
	public TakeOverByCodeSettingShowRequest()
	{
		
	}

	public override string RequestPath {
		get {
			return "/settings/take_over";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new TakeOverByCodeSettingResponse();
	}

	private class ValueKey
	{
	}

}
