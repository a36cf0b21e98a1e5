/*
 * POST request to /user/backgrounds/release carrying one background id as the background_id value,
 * converted to a string; the reply is read as a UserBackgroundReleaseResponse.
 */
using System.Collections.Generic;

public class UserBackgroundReleaseRequest : ServerRequest
{
	private int backgroundId;

	public UserBackgroundReleaseRequest(int backgroundId)
	{
		this.backgroundId = backgroundId;
	}

	public override string RequestPath { get { return "/user/backgrounds/release"; } }

	/// <summary>
	/// Sent as POST instead of the base request's method.
	/// </summary>
	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.BackgroundId, backgroundId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new UserBackgroundReleaseResponse();
	}

	private class ValueKey
	{
		public static readonly string BackgroundId = "background_id";
	}
}
