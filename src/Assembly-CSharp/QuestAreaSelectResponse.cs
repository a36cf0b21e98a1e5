/*
 * Reads the reply to selecting a quest area: the updated current quest, an optional raid live and
 * quest event, and a flag saying whether a raid live exists.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestAreaSelectResponse : ServerResponse
{
	public UserCurrentQuest UserCurrentQuest { get; private set; }
	public RaidLive RaidLive { get; private set; }
	public QuestEvent QuestEvent { get; private set; }
	public bool RaidLiveExist { get; private set; }

	/// <summary>
	/// RaidLiveExist is read on its own key, separate from the RaidLive entity, so callers can
	/// check the flag apart from whether the entity converted.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
		QuestEvent = dictionary.ConvertToEntity<QuestEvent>(ValueKey.QuestEvent);
		RaidLiveExist = dictionary.Value<bool>(ValueKey.RaidLiveExist);
	}

	class ValueKey
	{
		public static readonly string UserCurrentQuest = "user_current_quest";
		public static readonly string QuestEvent = "quest_event";
		public static readonly string RaidLive = "raid_live";
		public static readonly string RaidLiveExist = "raid_live_exist";
	}
}
