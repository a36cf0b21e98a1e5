/*
 * Parses the server's reply to a quest battle execution into typed entities: the current quest
 * state, the battle, the player's unit, the rival unit and a list of rival card indexes.
 * AfterInitialize overrides the ServerResponse hook and fills each property from the decoded
 * dictionary, using the key strings held in ValueKey.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestBattleExecuteResponse : ServerResponse
{
	public UserCurrentQuest UserCurrentQuest { get; set; }
	public Battle Battle { get; set; }
	public Unit Unit { get; set; }
	public Unit RivalUnit { get; set; }
	public List<int> RivalUserCardsIndexes { get; set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		Battle = dictionary.ConvertToEntity<Battle>(ValueKey.Battle);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
		RivalUnit = dictionary.ConvertToEntity<Unit>(ValueKey.RivalUnit);
		// The card indexes are read as a plain integer list rather than being converted into
		// entities.
		RivalUserCardsIndexes = dictionary.List<int>(ValueKey.RivalUserCardsIndexes);
    }
    
    private class ValueKey
    {
        public static readonly string UserCurrentQuest = "user_current_quest";
        public static readonly string Battle = "battle";
        public static readonly string Unit = "unit";
        public static readonly string RivalUnit = "rival_unit";
        public static readonly string RivalUserCardsIndexes = "rival_user_cards_indexes";
    }
}
