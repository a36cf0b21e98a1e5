/*
 * Asks to start a greeting with one character, passing the character id and a birthday flag, and
 * pairs the call with a GreetingStartResponse.
 */
using System.Collections.Generic;

public class GreetingStartRequest : ServerRequest
{
    private int characterId;
    private bool isBirthday;

    public GreetingStartRequest(int characterId, bool isBirthday = false)
    {
        this.characterId = characterId;
        this.isBirthday = isBirthday;
    }

    public override string RequestPath => "/user/greetings/start";

    /// <summary>
    /// Both keys are always present. The character id is sent as a string and isBirthday as a bool,
    /// which defaults to false when the constructor's second argument is omitted.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            ValueKey.CharacterId,
            this.characterId.ToString()
        },
        {
            ValueKey.IsBirthday,
            this.isBirthday
        }
    };

    public override ServerResponse CreateResponse() => new GreetingStartResponse();

    private class ValueKey
    {
        public static readonly string CharacterId = "character_id";
        public static readonly string IsBirthday = "is_birthday";
    }
}
