/*
 * Fetches /special/third_year with a parameterless GET and parses the reply as a
 * SpecialThirdYearResponse.
 */
using System.Collections.Generic;

public class SpecialThirdYearRequest : ServerRequest
{
	public override string RequestPath
	{
		get
		{
			return "/special/third_year";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new SpecialThirdYearResponse();
	}
}
