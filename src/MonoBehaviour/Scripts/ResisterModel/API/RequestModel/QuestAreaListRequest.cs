/*
 * Fetches the quest area list with an empty parameter dictionary, and pairs the call with a
 * QuestAreaListResponse.
 */
using System.Collections.Generic;

public class QuestAreaListRequest : ServerRequest
{

    public override string RequestPath => "/quest/areas";

    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>();

    public override ServerResponse CreateResponse() => new QuestAreaListResponse();
}
