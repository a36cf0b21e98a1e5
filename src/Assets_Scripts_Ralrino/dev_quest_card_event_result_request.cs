/*
 * Posts an answer to a dev quest card event. It sends the summary id and the event id as boxed
 * ints, and the answer id as a string. The reply is read into QuestEventChooseAnswerResponse, the
 * same type DevQuestCharacterEventResultRequest uses.
 */
using System.Collections.Generic;

public class DevQuestCardEventResultRequest : ServerRequest {

    private class ValueKey {
        public static readonly string SummaryId = "summary_id";
        public static readonly string QuestCardEventId = "quest_card_event_id";
        public static readonly string AnswerId = "answer_id";
    }

    int summaryId;
    int questCardEventId;
    /// <summary>
    /// Held as a string while the other two ids are ints; it is sent without conversion.
    /// </summary>
    string answerId;

    public DevQuestCardEventResultRequest(int summaryId, int questCardEventId, string answerId) {
        this.summaryId = summaryId;
        this.questCardEventId = questCardEventId;
        this.answerId = answerId;
    }

    public override string RequestPath {
        get { return "/dev/quest_card_event_result"; }
    }

    public override MethodType MethodType {
        get {
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return new Dictionary<string, object>() {
            { ValueKey.SummaryId, this.summaryId },
            { ValueKey.QuestCardEventId, this.questCardEventId},
            { ValueKey.AnswerId, this.answerId }
        };
    }

    public override ServerResponse CreateResponse() {
        return new QuestEventChooseAnswerResponse();
    }
}
