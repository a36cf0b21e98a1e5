/*
 * Posts an AP recovery to /users/recover_ap with an empty, non-null parameter dictionary and
 * parses the reply as a RecoverApResponse.
 */
using System.Collections.Generic;

public class RecoverApRequest : ServerRequest
{
    private bool isMax;

	public override string RequestPath
	{
		get
		{
			return "/users/recover_ap";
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
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new RecoverApResponse();
	}

	private class ValueKey
	{

	}
}
