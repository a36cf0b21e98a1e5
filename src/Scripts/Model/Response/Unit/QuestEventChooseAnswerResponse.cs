/*
 * Reads the result of choosing an answer in a quest event: the updated current-quest state and the
 * outcome of the choice. Both are set only during initialization, through private setters.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestEventChooseAnswerResponse : ServerResponse
{
	public UserCurrentQuest UserCurrentQuest { get; private set; }
	public QuestEventResult QuestEventResult { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		QuestEventResult = dictionary.ConvertToEntity<QuestEventResult>(ValueKey.QuestEventResult);
	}
    
    private class ValueKey
    {
        public static readonly string UserCurrentQuest = "user_current_quest";
        public static readonly string QuestEventResult = "quest_event_result";
    }	
}
