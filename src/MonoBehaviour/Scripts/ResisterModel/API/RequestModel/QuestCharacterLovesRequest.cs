/*
 * Fetches character love data for quests with an empty parameter dictionary, and pairs the call
 * with a QuestCharacterLovesResponse.
 */
using System.Collections.Generic;

public class QuestCharacterLovesRequest : ServerRequest
{
    public override string RequestPath => "/quests/character_loves";

    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>();

    public override ServerResponse CreateResponse() => new QuestCharacterLovesResponse();
}
