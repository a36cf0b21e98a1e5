/*
 * Posts an LP recovery for a given count, sending the count as a decimal string, and parses the
 * reply as a RecoverLpResponse.
 */
using System.Collections.Generic;

public class RecoverLpRequest : ServerRequest
{
	private int Count;

	public RecoverLpRequest(int count)
	{
		Count = count;
	}

	public override string RequestPath
	{
		get
		{
			return "/users/recover_lp";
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
		// Example: a count of 3 is sent as the string "3".
		param.Add(ValueKey.Count, Count.ToString());
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new RecoverLpResponse();
	}

	private class ValueKey
	{
		public static readonly string Count = "count";
	}
}
