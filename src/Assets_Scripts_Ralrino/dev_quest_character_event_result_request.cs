/*
 * Posts an answer to a dev quest character event. It sends the event id as a boxed int and the
 * answer id as a string. It shares QuestEventChooseAnswerResponse with the card-event result
 * request but has no summary id.
 */
using System.Collections.Generic;

public class DevQuestCharacterEventResultRequest : ServerRequest {
    private class ValueKey {
        public static readonly string QuestCharacterEventId = "quest_character_event_id";
        public static readonly string AnswerId = "answer_id";
    }

    int questCharacterEventId;
    /// <summary>
    /// A string, unlike the int event id, and passed as given.
    /// </summary>
    string answerId;

    public DevQuestCharacterEventResultRequest(int questCharacterEventId, string answerId) {
        this.questCharacterEventId = questCharacterEventId;
        this.answerId = answerId;
    }

    public override string RequestPath {
        get { return "/dev/quest_character_event_result"; }
    }

    public override MethodType MethodType {
        get {
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return new Dictionary<string, object>() {
            { ValueKey.QuestCharacterEventId, this.questCharacterEventId },
            { ValueKey.AnswerId, this.answerId }
        };
    }

    public override ServerResponse CreateResponse() {
        return new QuestEventChooseAnswerResponse();
    }
}
