/*
 * Unpacks the reply that opens a quest battle: the quest, the player's current quest state, the
 * battle, both units, and whether a raid live exists. AfterInitialize fills every property in one
 * pass from the keys in ValueKey, with no checks between the fields.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestBattleResponse : ServerResponse
{
	public Quest Quest { get; set; }
	public UserCurrentQuest UserCurrentQuest { get; set; }
	public Battle Battle { get; set; }
	public Unit Unit { get; set; }
	public Unit RivalUnit { get; set; }
	public bool RaidLiveExist { get; set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		Battle = dictionary.ConvertToEntity<Battle>(ValueKey.Battle);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
		RivalUnit = dictionary.ConvertToEntity<Unit>(ValueKey.RivalUnit);
		// This is the only scalar field here, so it is read as a bool rather than converted into
		// an entity.
		RaidLiveExist = dictionary.Value<bool>(ValueKey.RaidLiveExist);
    }
    
    private class ValueKey
    {
        public static readonly string Quest = "quest";
        public static readonly string UserCurrentQuest = "user_current_quest";
        public static readonly string Battle = "battle";
        public static readonly string Unit = "unit";
        public static readonly string RivalUnit = "rival_unit";
        public static readonly string RaidLiveExist = "raid_live_exist";
    }
}
