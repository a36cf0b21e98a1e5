/*
 * Fetches the current quest battle with an empty parameter dictionary, and pairs the call with a
 * QuestBattleResponse.
 */
using System.Collections.Generic;

public class QuestBattleRequest : ServerRequest
{

    public override string RequestPath => "/quest/battles/show";

    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>();

    public override ServerResponse CreateResponse() => new QuestBattleResponse();

    private class ValueKey
    {
    }
}
