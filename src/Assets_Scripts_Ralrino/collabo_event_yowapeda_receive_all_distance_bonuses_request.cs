/*
 * Collects all distance bonuses on one page by POST to a fixed path. The page number is the only
 * parameter and is converted to a string, so page 2 is sent as "2". No event id appears in the
 * path.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaReceiveAllDistanceBonusesRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string Page = "page";
    }

    /// <summary>
    /// Required by the only constructor, so every instance names a page.
    /// </summary>
    int page;

    public CollaboEventYowapedaReceiveAllDistanceBonusesRequest(int page)
    {
        this.page = page;
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/receive_all_distance_bonuses";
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
        return new Dictionary<string, object>()
        {
            { ValueKey.Page, page.ToString() }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaReceiveAllDistanceBonusesResponse();
    }
}
