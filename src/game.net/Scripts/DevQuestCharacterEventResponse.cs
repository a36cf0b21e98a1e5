/*
 * Converts the single "quest_character_event" entry of a server reply into one QuestEvent. The key
 * constant is named QuestEvent, but its value is the longer field name.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevQuestCharacterEventResponse
public class DevQuestCharacterEventResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string QuestEvent = "quest_character_event";
    }

    public DevQuestCharacterEventResponse() { }

    public QuestEvent QuestEvent { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        QuestEvent = dictionary.ConvertToEntity<QuestEvent>(ValueKey.QuestEvent);
    }
}
