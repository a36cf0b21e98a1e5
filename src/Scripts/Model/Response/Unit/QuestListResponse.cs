/*
 * Decodes the listing for one quest category: the category, the player's record for it, the quests
 * in it, the player's records for those quests, and any active revival event entry. Quests and
 * user quests arrive as two separate arrays, and this class does not match them by id.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestListResponse : ServerResponse
{
	public QuestCategory QuestCategory { get; private set; }
	public UserQuestCategory UserQuestCategory{get; private set; }
	public List<Quest> Quests { get; private set; }
	public List<UserQuest> UserQuests { get; private set; }
	public RevivalEventUser ActiveRevivalEventUser { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		QuestCategory = dictionary.ConvertToEntity<QuestCategory>(ValueKey.QuestCategory);
		UserQuestCategory = dictionary.ConvertToEntity<UserQuestCategory>(ValueKey.UserQuestCategory);
		Quests = dictionary.ConvertToEntityList<Quest>(ValueKey.Quests);
		UserQuests = dictionary.ConvertToEntityList<UserQuest>(ValueKey.UserQuests);
		// The revival event entry is read from the same key string that RaidLiveListResponse uses.
		ActiveRevivalEventUser = dictionary.ConvertToEntity<RevivalEventUser>(ValueKey.ActiveRevivalEventUser);
	}

	private class ValueKey
	{
		public static readonly string QuestCategory = "quest_category";
		public static readonly string UserQuestCategory = "user_quest_category";
		public static readonly string Quests = "quests";
		public static readonly string UserQuests = "user_quests";
		public static readonly string ActiveRevivalEventUser = "active_revival_event_user";
	}
}
