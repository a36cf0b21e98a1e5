/*
 * Posts a purchase completion using a parameter dictionary supplied whole by the caller, and pairs
 * the call with a PurchaseFinishResponse.
 */
using System.Collections.Generic;

public class PurchaseFinishRequest : ServerRequest
{
    private Dictionary<string, object> param;

    public PurchaseFinishRequest(Dictionary<string, object> param) => this.param = param;

    public override string RequestPath => "/purchase/finish";

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// Returns the caller's dictionary object itself. Changes the caller makes to it after
    /// construction show up in what is sent, and a null argument gives a null query.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => this.param;

    public override ServerResponse CreateResponse() => new PurchaseFinishResponse();
}
