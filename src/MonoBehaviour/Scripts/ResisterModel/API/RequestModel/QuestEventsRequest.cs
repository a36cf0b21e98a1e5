/*
 * Lists the events of one quest, sending the quest id as a boxed int in the query, and pairs the
 * call with a QuestEventsResponse.
 */
using System.Collections.Generic;

public class QuestEventsRequest : ServerRequest
{
    private int questId;

    public QuestEventsRequest(int questId) => this.questId = questId;

    public override string RequestPath => "/quest/events";

    /// <summary>
    /// The quest id is sent as an int, not a string, and is not part of the path.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.QuestId,
            (object) this.questId
        }
    };

    public override ServerResponse CreateResponse() => new QuestEventsResponse();

    private class ValueKey
    {
        public static readonly string QuestId = "quest_id";
    }
}
