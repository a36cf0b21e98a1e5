/*
 * Fetches the current quest event with no parameters, and pairs the call with a
 * QuestEventResponse.
 */
using System.Collections.Generic;

public class QuestEventRequest : ServerRequest
{

    public override string RequestPath => "/quest/events/show";
    public override Dictionary<string, object> CreateQueryDictionary() => null;
    public override ServerResponse CreateResponse() => new QuestEventResponse();

    private class ValueKey
    {
    }
}
