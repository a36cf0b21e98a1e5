/*
 * POSTs a unique id and a game center type id to /take_over/disconnect and expects an
 * EmptyResponse.
 */
using System.Collections.Generic;

public class TakeOverDisconnectRequest : ServerRequest 
{
	private string uniqueId;
	private int gameCenterTypeId;

	public TakeOverDisconnectRequest(string uniqueId, int gameCenterTypeId)
	{
		this.uniqueId = uniqueId;
		this.gameCenterTypeId = gameCenterTypeId;
	}

	public override string RequestPath { get { return "/take_over/disconnect"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }
	 
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// Values use the same string form as the connect request: type id 3 becomes "3". A null
		// uniqueId throws a NullReferenceException at the ToString call.
		return new Dictionary<string, object>() { 
			{ ValueKey.UniqueId, 			uniqueId.ToString() }, 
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
		public static readonly string GameCenterTypeId = "game_center_type_id";
	}

}
