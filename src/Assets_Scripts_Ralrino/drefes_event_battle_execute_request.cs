/*
 * Executes a battle against a rival in a drefes event by POST. The event id is formatted into the
 * path and the rival user id string is the only parameter.
 */
using System.Collections.Generic;

public class DrefesEventBattleExecuteRequest : ServerRequest
{
    public DrefesEventBattleExecuteRequest(int drefesEventId, string rivalUserId)
	{
		this.drefesEventId = drefesEventId;
        this.rivalUserId = rivalUserId;
	}

	private class ValueKey
	{
        public static readonly string RivalUserId = "rival_user_id";
	}

	private int drefesEventId;
    private string rivalUserId;

	public override string RequestPath 
	{
		// For event 4 the path becomes "/drefes/events/4/battle_execute".
		get { return string.Format("/drefes/events/{0}/battle_execute", this.drefesEventId); }
	}
				
	public override MethodType MethodType 
	{
		get {
			return MethodType.POST;
		}
	}			
				
	public override Dictionary<string,object> CreateQueryDictionary() 
	{
		return new Dictionary<string, object>()
		{
		    { ValueKey.RivalUserId, this.rivalUserId }
		};
	}
				
	public override ServerResponse CreateResponse() 
	{
        return new DrefesEventBattleExecuteResponse();
	}
}
