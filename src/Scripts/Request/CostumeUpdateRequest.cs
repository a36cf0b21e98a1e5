/*
 * POST request that updates one of the user's costumes: the id appears both in the path and in the
 * parameters under id, and the reply is parsed as CostumeUpdateResponse.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

public class CostumeUpdateRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
        public static readonly string CostumeId = "id";
    }
    #endregion

    private int costumeId;

    public CostumeUpdateRequest(int costumeId)
    {
        this.costumeId = costumeId;
    }

    public override string RequestPath
    {
        get
        {
            // Example: costumeId 5 gives /user/costumes/5 and sends id "5".
            return "/user/costumes/" + costumeId.ToString();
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
        dictionary.Add(ValueKey.CostumeId, costumeId.ToString());
        return dictionary;
    }

    public override ServerResponse CreateResponse()
    {
        return new CostumeUpdateResponse();
    }
}
