/*
 * Describes a parameterless request to "/collabo_event_yowapeda/road_map". It returns null instead
 * of a parameter dictionary and reads the reply into CollaboEventYowapedaRoadMapResponse.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaRoadMapRequest : ServerRequest
{
    public CollaboEventYowapedaRoadMapRequest()
    {
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/road_map";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaRoadMapResponse();
    }
}
