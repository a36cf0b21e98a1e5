/*
 * Reports a drefes battle result by POST. The event id goes into the path, and the rival user id
 * and the win-card count are sent as a string and a boxed int.
 */
using System.Collections.Generic;

public class DrefesEventBattleResultRequest : ServerRequest
{
    public DrefesEventBattleResultRequest(int drefesEventId, string rivalUserId, int winCardsCount)
	{
		this.drefesEventId = drefesEventId;
        this.rivalUserId = rivalUserId;
        this.winCardsCount = winCardsCount;
	}

	private class ValueKey
	{
        public static readonly string RivalUserId = "rival_user_id";
        public static readonly string WinCardsCount = "win_cards_count";
	}

	private int drefesEventId;
    private string rivalUserId;
    /// <summary>
    /// Sent as given with no range check, so 0 or a negative count reaches the server unchanged.
    /// </summary>
    private int winCardsCount;

	public override string RequestPath 
	{
		// For event 4 the path becomes "/drefes/events/4/battle_result"; the rival and count stay
		// out of the URL.
		get { return string.Format("/drefes/events/{0}/battle_result", this.drefesEventId); }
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
		    { ValueKey.RivalUserId, this.rivalUserId },
		    { ValueKey.WinCardsCount, this.winCardsCount }
		};
	}
				
	public override ServerResponse CreateResponse() 
	{
        return new DrefesEventBattleResultResponse();
	}
}
