/*
 * Request for one costume's detail, sending the costume id as a string under the key name key and
 * parsing the reply as CostumeDetailResponse.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class CostumeDetailRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
        public static readonly string Key = "key";
    }
    #endregion

    /// <summary>
    /// Public and read only when the dictionary is built, so a change after construction alters
    /// what is sent.
    /// </summary>
    public int id;

    public CostumeDetailRequest(int id)
    {
        this.id = id;
    }

    public override string RequestPath
    {
        get
        {
            return "path";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var dictionary = new Dictionary<string, object>();
        dictionary.Add(ValueKey.Key, id.ToString());
        return dictionary;
    }

    public override ServerResponse CreateResponse()
    {
        return new CostumeDetailResponse();
    }
}
