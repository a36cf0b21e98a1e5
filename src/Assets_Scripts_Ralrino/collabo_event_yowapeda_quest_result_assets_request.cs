/*
 * Describes a parameterless request to "/collabo_event_yowapeda/quest_result_assets". It returns
 * null from CreateQueryDictionary and reads replies into
 * CollaboEventYowapedaQuestResultAssetsResponse.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaQuestResultAssetsRequest : ServerRequest
{
    public CollaboEventYowapedaQuestResultAssetsRequest()
    {
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/quest_result_assets";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaQuestResultAssetsResponse();
    }
}
