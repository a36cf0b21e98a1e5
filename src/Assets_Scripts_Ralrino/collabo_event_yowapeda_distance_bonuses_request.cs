/*
 * Requests one page of distance bonuses from a fixed path. The page number is the only parameter,
 * and it is sent as a boxed int.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaDistanceBonusesRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string Page = "page";
    }

    int page;

    /// <summary>
    /// The parameterless form leaves page at its default of 0. CreateQueryDictionary still sends
    /// "page" = 0 rather than leaving the key out.
    /// </summary>
    public CollaboEventYowapedaDistanceBonusesRequest()
    {
    }

    public CollaboEventYowapedaDistanceBonusesRequest(int page)
    {
        this.page = page;
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/distance_bonuses";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            { ValueKey.Page, page }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaDistanceBonusesResponse();
    }
}
