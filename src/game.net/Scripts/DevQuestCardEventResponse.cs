/*
 * Converts the "quest_card_events" array of a server reply into a list of QuestEvent entities. The
 * property name drops the word "Card", but the wire key keeps it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevQuestCardEventResponse
public class DevQuestCardEventResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string QuestCardEvents = "quest_card_events";
    }

    public DevQuestCardEventResponse() { }

    public List<QuestEvent> QuestEvents { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        QuestEvents = dictionary.ConvertToEntityList<QuestEvent>(ValueKey.QuestCardEvents);
    }
}
