/*
 * Requests one dev quest card event. The summary id is formatted straight into the path, so 12
 * gives "/dev/quest_card_events/12". No parameter dictionary is built.
 */
using System.Collections.Generic;

public class DevQuestCardEventRequest : ServerRequest {

    private class ValueKey {
    }

    /// <summary>
    /// Used only for the path.
    /// </summary>
    int cardEventSummaryId;

    public DevQuestCardEventRequest(int cardEventSummaryId) {
        this.cardEventSummaryId = cardEventSummaryId;
    }

    public override string RequestPath {
        get { return string.Format("/dev/quest_card_events/{0}", cardEventSummaryId); }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return null;
    }

    public override ServerResponse CreateResponse() {
        return new DevQuestCardEventResponse();
    }
}
