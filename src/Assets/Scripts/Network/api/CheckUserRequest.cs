/*
 * Queries users/check_user for a given client ID, sending the constructor's string unchanged under
 * target_client_id, and produces a CheckUserResponse.
 */
using System.Collections.Generic;

public class CheckUserRequest : ServerRequest
{
	private string clientId;

	public CheckUserRequest(string clientId)
	{
		// A null or empty ID is stored and sent as given.
		this.clientId = clientId;
	}

	public override string RequestPath { get { return "users/check_user"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.TargetClientId, clientId },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CheckUserResponse();
	}

	private class ValueKey
	{
		public static readonly string TargetClientId = "target_client_id";
	}
}
