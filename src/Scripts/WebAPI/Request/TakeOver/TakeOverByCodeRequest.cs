/*
 * POSTs a take-over code and its password to /take_over and parses the reply as a
 * TakeOverByCodeResponse.
 */
using System.Collections.Generic;

public class TakeOverByCodeRequest : ServerRequest
{
	private string takeOverCode;
	private string password;

	public TakeOverByCodeRequest(string takeOverCode, string password)
	{
		this.takeOverCode = takeOverCode;
		this.password = password;
	}

	public override string RequestPath { get { return "/take_over"; } }
	
	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// Both strings are passed through exactly as the constructor received them. The fields are
		// never reassigned, so one instance always sends the same pair.
		return new Dictionary<string, object>() { { ValueKey.TakeOverCode, takeOverCode }, { ValueKey.Password, password } };
	}

	public override ServerResponse CreateResponse()
	{
		return new TakeOverByCodeResponse();
	}

	private class ValueKey
	{
		public static readonly string TakeOverCode 	= "take_over_code";
		public static readonly string Password 	= "password";
	}

}
