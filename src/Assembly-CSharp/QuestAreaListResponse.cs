/*
 * Reads the quest area list: the areas, the player's current quest, the quest and the player's
 * progress on it, whether a raid live exists, the quest category and a birthday quest flag. Each
 * comes from its key in ValueKey, and only AfterInitialize sets them.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestAreaListResponse : ServerResponse
{
	public List<QuestArea> QuestAreas { get; private set; }
	public UserCurrentQuest UserCurrentQuest { get; private set; }
	public Quest Quest { get; private set; }
	public UserQuest UserQuest { get; private set; }
	public bool RaidLiveExist { get; private set; }
	public QuestCategory QuestCategory { get; private set; }
    public bool IsBirthdayQuest { get; private set; }

    /// <summary>
    /// The entities come through ConvertToEntity or ConvertToEntityList, and the two flags come
    /// through Value&lt;bool&gt;.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
	{
		QuestAreas = dictionary.ConvertToEntityList<QuestArea>(ValueKey.Areas);
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
		UserQuest = dictionary.ConvertToEntity<UserQuest>(ValueKey.UserQuest);
		RaidLiveExist = dictionary.Value<bool>(ValueKey.RaidLiveExist);
		QuestCategory = dictionary.ConvertToEntity<QuestCategory>(ValueKey.QuestCategory);
        IsBirthdayQuest = dictionary.Value<bool>(ValueKey.IsBirthdayQuest);
    }

	/// <summary>
	/// QuestAreas is read from the key "areas", not from a key matching the property name.
	/// </summary>
	class ValueKey
	{
		public static readonly string Areas = "areas";
		public static readonly string UserCurrentQuest = "user_current_quest";
		public static readonly string Quest = "quest";
		public static readonly string UserQuest = "user_quest";
		public static readonly string RaidLiveExist = "raid_live_exist";
		public static readonly string QuestCategory = "quest_category";
        public static readonly string IsBirthdayQuest = "is_birthday_quest";
    }
}
