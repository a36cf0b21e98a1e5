/*
 * Fetches one quest's details by id and pairs the call with a QuestDetailResponse. The id goes in
 * the path and the query stays empty.
 */
using System.Collections.Generic;

public class QuestDetailRequest : ServerRequest
{
    private int ID;
    public QuestDetailRequest(int id)
    {
        ID = id;
    }

    /// <summary>
    /// For example, id 42 gives "quests/42.mpac". There is no leading slash, and the path ends in
    /// ".mpac".
    /// </summary>
    public override string RequestPath => string.Format("quests/{0}.mpac"
        , (object)this.ID);

    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>();

    public override ServerResponse CreateResponse() => new QuestDetailResponse();

    private class ValueKey
    {
        public static readonly string ID = "id";
    }
}
