/*
 * Fetches the purchase list from "/purchase" with no parameters, and pairs the call with a
 * PurchaseListResponse.
 */
using System.Collections.Generic;

public class PurchaseListRequest : ServerRequest
{

    public override string RequestPath => "/purchase";


    public override Dictionary<string, object> CreateQueryDictionary() => null;


    public override ServerResponse CreateResponse() => new PurchaseListResponse();
}
