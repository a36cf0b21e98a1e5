/*
 * Fetches the drefes unit list from a fixed path with an empty parameter dictionary. Whatever
 * LazyAssetCodeKeys holds when CreateResponse runs is handed to the new DrefesUnitListResponse, so
 * set it before that call if the response should receive it.
 */
using System.Collections.Generic;

public class DrefesUnitListRequest : ServerRequest
{
    public IEnumerable<string> LazyAssetCodeKeys;
    public DrefesUnitListRequest()
    {
    }
    public override string RequestPath
    {
        get
        {
            return "/drefes/units";
        }
    }

    private class ValueKey
    {
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>();
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesUnitListResponse() { LazyAssetCodeKeys = LazyAssetCodeKeys };
    }
}
