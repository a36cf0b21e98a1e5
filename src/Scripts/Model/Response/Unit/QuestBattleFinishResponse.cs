/*
 * Reads the updated current-quest state from a quest battle finish reply. It is the only value
 * this response holds, and only AfterInitialize sets it.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestBattleFinishResponse : ServerResponse
{
	public UserCurrentQuest UserCurrentQuest { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
    }
    
    private class ValueKey
    {
        public static readonly string UserCurrentQuest = "user_current_quest";
    }
}
