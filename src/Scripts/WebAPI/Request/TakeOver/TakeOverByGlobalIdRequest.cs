/*
 * POSTs a game center type id and a unique id to /take_over/connect and parses the reply as a
 * TakeOverByGlobalIdResponse.
 */
using System.Collections.Generic;

public class TakeOverByGlobalIdRequest : ServerRequest
{
	private int gameCenterTypeId;
	private string uniqueId;

	public TakeOverByGlobalIdRequest(int gameCenterTypeId, string uniqueId)
	{
		this.gameCenterTypeId = gameCenterTypeId;
		this.uniqueId = uniqueId;
	}

	public override string RequestPath { get { return "/take_over/connect"; } }
	
	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// Both values are sent as strings, so type id 2 becomes "2". uniqueId must not be null,
		// because ToString is called on it and would throw a NullReferenceException.
		return new Dictionary<string, object>() { 
			{ ValueKey.GameCenterTypeId, 	gameCenterTypeId.ToString() }, 
			{ ValueKey.UniqueId, 			uniqueId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new TakeOverByGlobalIdResponse();
	}

	private class ValueKey
	{
		public static readonly string GameCenterTypeId = "game_center_type_id";
		public static readonly string UniqueId = "unique_id";
	}
}
