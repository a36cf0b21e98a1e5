/*
 * Requests live stage data for one area from a fixed path. The area id is converted to its decimal
 * string before it goes into the dictionary, so area 3 is sent as "3" rather than as a boxed int.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaLiveStageRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string AreaId = "area_id";
    }

    int areaId;

    public CollaboEventYowapedaLiveStageRequest(int areaId)
    {
        this.areaId = areaId;
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/live_stage";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            { ValueKey.AreaId, areaId.ToString() }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaLiveStageResponse();
    }
}
