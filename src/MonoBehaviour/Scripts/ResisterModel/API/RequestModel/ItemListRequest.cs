/*
 * Fetches the user's items from "/user/items" with no parameters, and pairs the call with an
 * ItemListResponse.
 */
using System.Collections.Generic;

public class ItemListRequest : ServerRequest
{

    public override string RequestPath => "/user/items";


    public override Dictionary<string, object> CreateQueryDictionary() => null;


    public override ServerResponse CreateResponse() => new ItemListResponse();

    private class ValueKey
    {
    }
}
