/*
 * Claims a mission bonus in a collabo event by POST. The event id is formatted into the path and
 * the mission id is sent as the single parameter, as a boxed int.
 */
using System.Collections.Generic;

public class CollaboEventReceiveMissionBonusRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string MissionId = "mission_id";
    }

    /// <summary>
    /// Event id for the path only; missionId is the only value placed in the dictionary.
    /// </summary>
    int id;
    int missionId;

    public CollaboEventReceiveMissionBonusRequest(int id, int missionId)
    {
        this.id = id;
        this.missionId = missionId;
    }

    public override string RequestPath
    {
        get
        {
            // For id 3 and mission 12, the path is "/collabo_events/3/receive_mission_bonus" and
            // 12 travels as "mission_id".
            return string.Format(
                "/collabo_events/{0}/receive_mission_bonus",
                id.ToString());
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
            { ValueKey.MissionId, missionId } 
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventReceiveMissionBonusResponse();
    }
}
