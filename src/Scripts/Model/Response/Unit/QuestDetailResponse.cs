/*
 * Decodes the detail view of a single quest: its category, the quest, the player's progress on it,
 * card event summaries, the quest's own card, leader cards, units, a unit type and the quest's
 * items. AfterInitialize reads each field by the keys in ValueKey. Only UnitType needs a
 * conversion; every other field is an entity or an entity list.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestDetailResponse : ServerResponse
{
	public QuestCategory QuestCategory { get; set; }
	public Quest Quest { get; set; }
	public UserQuest UserQuest { get; set; }
	public List<QuestCardEventSummary> CardEventSummaries { get; set; }
	public UserCard QuestUserCard { get; set; }
	public List<UserCard> BattleLeaderUserCards { get; set; }
	public List<Unit> Units { get; set; }
	/// <summary>
	/// UnitType and QuestUserItems have private setters, so only parsing sets them. The other
	/// properties have public setters and can be replaced by callers.
	/// </summary>
	public Unit.UnitType UnitType { get; private set; }
	public List<UserItem> QuestUserItems { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		QuestCategory = dictionary.ConvertToEntity<QuestCategory>(ValueKey.QuestCategory);
		Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
		UserQuest = dictionary.ConvertToEntity<UserQuest>(ValueKey.UserQuest);
		CardEventSummaries = dictionary.ConvertToEntityList<QuestCardEventSummary>(ValueKey.CardEventSummaries);
		QuestUserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.QuestUserCard);
		BattleLeaderUserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.BattleLeaderUserCards);
		Units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
		// type_id arrives as a plain integer and is cast straight to Unit.UnitType. A C# enum cast
		// does not check the value, so an integer that matches no named member still passes
		// through.
		UnitType = (Unit.UnitType)dictionary.Value<int>(ValueKey.TypeId);
		QuestUserItems = dictionary.ConvertToEntityList<UserItem>(ValueKey.QuestUserItems);
    }
    
    private class ValueKey
    {
        public static readonly string QuestCategory = "quest_category";
        public static readonly string Quest = "quest";
        public static readonly string UserQuest = "user_quest";
        public static readonly string CardEventSummaries = "card_event_summaries";
        public static readonly string QuestUserCard = "quest_user_card";
        public static readonly string BattleLeaderUserCards = "battle_leader_user_cards";
        public static readonly string Units = "units";
        public static readonly string TypeId = "type_id";
        public static readonly string QuestUserItems = "quest_user_items";
    }
}
