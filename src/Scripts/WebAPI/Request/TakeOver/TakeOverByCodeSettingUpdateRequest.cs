/*
 * POSTs a password to /settings/take_over and parses the reply as a TakeOverByCodeSettingResponse.
 * It shares that path and response type with TakeOverByCodeSettingShowRequest, but adds the POST
 * override and the password body.
 */
using System.Collections.Generic;

public class TakeOverByCodeSettingUpdateRequest : ServerRequest 
{
	private string password;

	public TakeOverByCodeSettingUpdateRequest(string password)
	{
		this.password = password;
	}

	public override string RequestPath {
		get {
			return "/settings/take_over";
		}
	}

	public override MethodType MethodType {
		get {
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// The password is sent exactly as it was passed to the constructor.
		return new Dictionary<string, object>() { { ValueKey.Password, password } };
	}

	public override ServerResponse CreateResponse()
	{
		return new TakeOverByCodeSettingResponse();
	}

	private class ValueKey
	{
		public static readonly string Password = "password";
	}
}
