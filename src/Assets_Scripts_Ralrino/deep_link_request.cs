/*
 * Looks up a deep link by its hash key. The key string is passed unchanged as the only parameter.
 * The path is written without a leading slash, unlike most requests here.
 */
using System.Collections.Generic;

public class DeepLinkRequest : ServerRequest
{
    public DeepLinkRequest(string hashKey)
    {
        this.hashKey = hashKey;
    }

    private string hashKey;

    private class ValueKey
    {
        public static readonly string HashKey = "hash_key";
    }

    public override string RequestPath
    {
        get
        {
            return "deep_links";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        // A null hashKey is stored as a null value, because nothing here checks it.
        return new Dictionary<string, object>(){
            { ValueKey.HashKey, this.hashKey}
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new DeepLinkResponse();
    }
}
