/*
 * Claims one present from a collabo event by POST. The event id goes into the path and the present
 * id is the only parameter. That parameter is stored as a boxed int rather than a string.
 */
using System.Collections.Generic;

public class CollaboEventReceiveBonusRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string PresentId = "present_id";
    }

    /// <summary>
    /// Event id, used only for the path.
    /// </summary>
    int id;
    int presentId;

    public CollaboEventReceiveBonusRequest(int id, int presentId)
    {
        this.id = id;
        this.presentId = presentId;
    }

    public override string RequestPath
    {
        get
        {
            // For id 7 the path becomes "/collabo_events/7/receive_bonus".
            return string.Format("/collabo_events/{0}/receive_bonus", id.ToString());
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
        return new Dictionary<string, object>(){
            { ValueKey.PresentId, presentId } 
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventReceiveBonusResponse();
    }
}
