/*
 * Builds the request for the quest list of one quest category. The path is fixed at "/quests", and
 * the category is passed as a query parameter.
 */
using System.Collections.Generic;

public class QuestListRequest : ServerRequest
{
    private int questCategoryId;

    public QuestListRequest(int questCategoryId)
    {
        this.questCategoryId = questCategoryId;
    }

    public override string RequestPath => "/quests";

    /// <summary>
    /// The id is sent as a string. For example, category 3 gives the single entry quest_category_id
    /// → "3".
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.QuestCategoryId,
            this.questCategoryId.ToString()
        }
    };

    public override ServerResponse CreateResponse() => new QuestListResponse();

    private class ValueKey
    {
        public static readonly string QuestCategoryId = "quest_category_id";
    }
}
