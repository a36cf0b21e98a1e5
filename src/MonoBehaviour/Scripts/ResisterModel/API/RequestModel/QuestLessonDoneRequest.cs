/*
 * Posts that a quest lesson is done, with no parameters, and pairs the call with a
 * QuestLessonDoneResponse.
 */
using System.Collections.Generic;

public class QuestLessonDoneRequest : ServerRequest
{

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// This path has no leading slash and no id, so the server is told only that the call happened.
    /// </summary>
    public override string RequestPath => "quests/lesson_done";

    public override Dictionary<string, object> CreateQueryDictionary() => null;

    public override ServerResponse CreateResponse() => new QuestLessonDoneResponse();

    private class ValueKey
    {
    }
}
