/*
 * Posts the start of a quest battle with no parameters, and pairs the call with a
 * QuestBattleExecuteResponse.
 */
using System.Collections.Generic;

public class QuestBattleExecuteRequest : ServerRequest
{

    public override string RequestPath => "/quest/battles/execute";

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// Returns null even though this is a POST, so the request carries no body values.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new QuestBattleExecuteResponse();

    private class ValueKey
    {
    }
}
