/*
 * POSTs to /take_over/change_connected_user with a unique id, a user id and a game center type id,
 * and expects an EmptyResponse.
 */
using System.Collections.Generic;

public class TakeOverChangeConnectedUserRequest : ServerRequest
{
	private string uniqueId;
	private string userId;
	private int gameCenterTypeId;

	/// <summary>
	/// Arguments are taken in the order uniqueId, userId, gameCenterTypeId.
	/// TakeOverByGlobalIdRequest takes the type id first instead.
	/// </summary>
	public TakeOverChangeConnectedUserRequest(string uniqueId, string userId, int gameCenterTypeId)
	{
		this.uniqueId = uniqueId;
		this.userId = userId;
		this.gameCenterTypeId = gameCenterTypeId;
	}

	public override string RequestPath { get { return "/take_over/change_connected_user"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }
	 
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// All three values are sent as strings. Calling ToString on a null uniqueId or userId
		// throws a NullReferenceException, so both must be set.
		return new Dictionary<string, object>() { 
			{ ValueKey.UniqueId, 			uniqueId.ToString() }, 
			{ ValueKey.UserId, 				userId.ToString() }, 
			{ ValueKey.GameCenterTypeId,	gameCenterTypeId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new EmptyResponse();
	}

	private class ValueKey
	{
		public static readonly string UniqueId = "unique_id";
		public static readonly string UserId = "user_id";
		public static readonly string GameCenterTypeId = "game_center_type_id";
	}
}
