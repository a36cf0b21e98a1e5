/*
 * Fetches the remaining paid coin amount with no parameters, and pairs the call with a
 * PurchaseRemainingPaidCoinResponse.
 */
using System.Collections.Generic;

public class PurchaseRemainingPaidCoinRequest : ServerRequest
{

    public override string RequestPath => "/purchase/remaining_paid_coin";


    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new PurchaseRemainingPaidCoinResponse();
}
