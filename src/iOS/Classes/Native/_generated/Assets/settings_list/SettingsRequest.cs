/*
 * Fetches settings with a parameterless GET to /settings and parses the reply as a
 * SettingsResponse.
 */
using System.Collections.Generic;

public class SettingsRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/settings";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SettingsResponse();
	}
}
