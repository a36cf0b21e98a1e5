/*
 * Sends the player's chosen answer in a greeting as a POST, together with the event type, the
 * character and a birthday flag, and pairs the call with a GreetingChooseAnswerResponse.
 */
using System.Collections.Generic;

public class GreetingChooseAnswerRequest : ServerRequest
{
    private string answerId;
    private QuestEvent.EventType questEventType;
    private int characterId;
    private bool isBirthday;

    public GreetingChooseAnswerRequest(string answerId, QuestEvent.EventType eventType, int characterId, bool isBirthday = false)
    {
        this.answerId = answerId;
        this.questEventType = eventType;
        this.characterId = characterId;
        this.isBirthday = isBirthday;
    }

    public override string RequestPath => "/user/greetings/choose_answer";

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// The value types are mixed. The event type is cast to its int value, the character id is sent
    /// as a string, and isBirthday stays a bool. An answerId of null is stored as a null value and
    /// is not left out.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        { ValueKey.AnswerId, this.answerId },
        { ValueKey.QuestEventType, (int) this.questEventType },
        { ValueKey.CharacterId, this.characterId.ToString() },
        { ValueKey.IsBirthday, this.isBirthday }
    };

    public override ServerResponse CreateResponse() => new GreetingChooseAnswerResponse();

    private class ValueKey
    {
        public static readonly string AnswerId = "answer_id";
        public static readonly string QuestEventType = "event_type_id";
        public static readonly string CharacterId = "character_id";
        public static readonly string IsBirthday = "is_birthday";
    }
}
