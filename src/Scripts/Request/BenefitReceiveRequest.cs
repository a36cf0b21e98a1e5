/*
 * POST request that redeems one campaign: the campaign id goes into the path, the code the user
 * typed is sent under the code key, and the reply is parsed as BenefitReceiveResponse.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class BenefitReceiveRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
        public static readonly string Code = "code";
    }
    #endregion

    private int id;

    private string code;

    public BenefitReceiveRequest(int id, string code)
    {
        this.id = id;
        this.code = code;
    }

    public override string RequestPath
    {
        get
        {
            // Example: id 12 gives /present/campaigns/12/receive.
            return string.Format("/present/campaigns/{0}/receive", id.ToString());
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
        var dictionary = new Dictionary<string, object>();
        // code must not be null, since ToString is called on it here.
        dictionary.Add(ValueKey.Code, code.ToString());
        return dictionary;
    }

    public override ServerResponse CreateResponse()
    {
        return new BenefitReceiveResponse();
    }
}
