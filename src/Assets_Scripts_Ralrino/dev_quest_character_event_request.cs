/*
 * Requests one dev quest character event. The event id goes straight into the path, so 6 gives
 * "/dev/quest_character_event/6", and no parameters are built.
 */
using System.Collections.Generic;

public class DevQuestCharacterEventRequest : ServerRequest {
    private class ValueKey {

    }

    int characterEventId;

    public DevQuestCharacterEventRequest(int characterEventId) {
        this.characterEventId = characterEventId;
    }

    public override string RequestPath {
        get { return string.Format("/dev/quest_character_event/{0}", characterEventId); }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return null;
    }

    public override ServerResponse CreateResponse() {
        return new DevQuestCharacterEventResponse();
    }
}
