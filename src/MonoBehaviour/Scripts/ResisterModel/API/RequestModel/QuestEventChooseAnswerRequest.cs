/*
 * Posts the answer chosen in a quest event and pairs the call with a
 * QuestEventChooseAnswerResponse. Asset codes set on the request are handed to that response
 * instead of being sent.
 */
using System.Collections.Generic;

public class QuestEventChooseAnswerRequest : ServerRequest
{
    private string answerId;

    public QuestEventChooseAnswerRequest(string answerId) => this.answerId = answerId;

    public override string RequestPath => "/quest/events/choose_answer";

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// Never put in the query. Its only use is being copied onto the response in CreateResponse.
    /// </summary>
    public List<string> LazyAssetCodes { get; set; }

    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.AnswerId,
            this.answerId
        }
    };

    /// <summary>
    /// The list reference is passed to the response only when it is non-null. Otherwise the
    /// response keeps whatever LazyAssetCodes value it starts with.
    /// </summary>
    public override ServerResponse CreateResponse()
    {
        QuestEventChooseAnswerResponse response = new QuestEventChooseAnswerResponse();
        if (this.LazyAssetCodes != null)
        {
            response.LazyAssetCodes = this.LazyAssetCodes;
        }
        return response;
    }

    private class ValueKey
    {
        public static readonly string AnswerId = "answer_id";
    }
}
