/*
 * POST request that receives the gifts of one raid live, identified by a string id placed in the
 * path; it sends no parameters and parses the reply as RaidLiveReceiveGiftsResponse.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class RaidLiveReceiveGiftsRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
    }
    #endregion

    private string id;

    public RaidLiveReceiveGiftsRequest(string id)
    {
        this.id = id;
    }

    public override string RequestPath
    {
        get
        {
            // string.Format turns a null id into an empty segment, giving
            // /raid_lives//receive_gifts.
            return string.Format("/raid_lives/{0}/receive_gifts", id);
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
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new RaidLiveReceiveGiftsResponse();
    }
}
