/*
 * Sends one quiz answer for a collabo event by POST. The event id is formatted into the URL path,
 * while the quiz id and the answer string are the two request parameters. CreateResponse supplies
 * the object the reply is read into.
 */
using System.Collections.Generic;

public class CollaboEventAnsweQuizRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string CollaboEventQuizId = "collabo_event_quiz_id";
        public static readonly string Answer = "answer";
    }

    /// <summary>
    /// Event id, used only to build RequestPath and never sent as a parameter.
    /// </summary>
    int id;
    int collaboEventQuizId;
    string answer;

    public CollaboEventAnsweQuizRequest(int id, int collaboEventQuizId, string answer)
    {
        this.id = id;
        this.collaboEventQuizId = collaboEventQuizId;
        this.answer = answer;
    }

    public override string RequestPath
    {
        get
        {
            // For id 5 the path becomes "/collabo_events/5/answer_quiz".
            return string.Format("/collabo_events/{0}/answer_quiz", id.ToString());
        }
    }

    public override MethodType MethodType
    {
        get
        {
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            { ValueKey.CollaboEventQuizId, collaboEventQuizId },
            { ValueKey.Answer, answer }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventAnsweQuizResponse();
    }
}
