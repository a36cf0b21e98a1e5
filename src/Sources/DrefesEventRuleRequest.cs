/*
 * Fetches drefes event rules from a fixed path, passing the caller's page type as page_type.
 * ParameterKey offers the two values top and detail for that argument. The constructor still
 * accepts any string, including null, and sends it as given.
 */
using System.Collections.Generic;

public class DrefesEventRuleRequest : ServerRequest
{
    private string pageType;
    public DrefesEventRuleRequest(string pageType)
    {
        this.pageType = pageType;
    }
    public override string RequestPath { get { return "/drefes/events/rule"; } }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            {ValueKey.PageType,this.pageType }
        };
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesEventRuleResponse();
    }

    private class ValueKey
    {
        public static readonly string PageType = "page_type";
    }

    public static class ParameterKey
    {
        public static readonly string Top = "top";
        public static readonly string Detail = "detail";
    }
}
