/*
 * Describes a fixed-path request to "/collabo_events/winter_fes_2017_top" that carries no
 * parameters and reads the reply into CollaboWinterFes2017TopResponse.
 */
using System.Collections.Generic;

public class CollaboWinterFes2017TopRequest : ServerRequest
{
    public CollaboWinterFes2017TopRequest()
    {
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_events/winter_fes_2017_top";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboWinterFes2017TopResponse();
    }
}
