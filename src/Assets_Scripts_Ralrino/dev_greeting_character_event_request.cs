/*
 * Triggers a dev greeting character event by id. The id is sent as a decimal string, so 42 becomes
 * "42". The reply is read into GreetingStartResponse, the same type DevGreetingResultRequest uses.
 */
using System.Collections.Generic;

public class DevGreetingCharacterEventRequest : ServerRequest {

    private class ValueKey {
        public static readonly string GreetingCharacterEventId = "greeting_character_event_id";
    }

    /// <summary>
    /// Readonly, so it is fixed at construction.
    /// </summary>
    private readonly int greetingCharacterEventId;

    public DevGreetingCharacterEventRequest(int greetingCharacterEventId) {
        this.greetingCharacterEventId = greetingCharacterEventId;
    }

    public override string RequestPath {
        get { return "/dev/greeting_character_event"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return new Dictionary<string, object>() {
            { ValueKey.GreetingCharacterEventId, greetingCharacterEventId.ToString() }
        };
    }

    public override ServerResponse CreateResponse() {
        return new GreetingStartResponse();
    }
}
