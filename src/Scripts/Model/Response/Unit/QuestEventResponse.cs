/*
 * Holds the quest event together with the current quest state. Both are read once from the server
 * dictionary when the response is initialized and cannot be reassigned later.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestEventResponse : ServerResponse
{
	public UserCurrentQuest UserCurrentQuest { get; private set; }
	public QuestEvent QuestEvent { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		QuestEvent = dictionary.ConvertToEntity<QuestEvent>(ValueKey.QuestEvent);
	}
    
    private class ValueKey
    {
        public static readonly string UserCurrentQuest = "user_current_quest";
        public static readonly string QuestEvent = "quest_event";
    }	
}
