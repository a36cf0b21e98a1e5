/*
 * Request for the present campaign list at /present/campaigns; it supplies no query values, since
 * CreateQueryDictionary returns null, and parses the reply as BenefitListResponse.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class BenefitListRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
    }
    #endregion

    public override string RequestPath
    {
        get
        {
            return "/present/campaigns";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new BenefitListResponse();
    }
}
