/*
 * Reports beginner-mission and quest-category achievements through SocialGameServerCommunicator,
 * recording each successful send in local preferences so it is not sent again.
 * UnlockRookieMissionAchievements reveals the quest-category achievements once the tutorial is
 * done. It then unlocks either all eight mission achievements or just the cleared ones.
 * UnlockQuestCategoryAchievements unlocks a category's achievement when its quests are fully
 * complete. Switches map mission ids 1 to 8 and category ids 2 to 6 to achievement ids.
 */
using System.Collections.Generic;
using GameKit;

public static class RookieMissionAchievementConnector
{
	private class AchievementID
	{
		// 隠し→表示

		// クエストカテゴリ開放
		public static readonly string QuestCategory2 = "ACHIEVEMENT_ID_QUEST_CATEGORY_2";
		public static readonly string QuestCategory3 = "ACHIEVEMENT_ID_QUEST_CATEGORY_3";
		public static readonly string QuestCategory4 = "ACHIEVEMENT_ID_QUEST_CATEGORY_4";
		public static readonly string QuestCategory5 = "ACHIEVEMENT_ID_QUEST_CATEGORY_5";
		public static readonly string QuestCategory6 = "ACHIEVEMENT_ID_QUEST_CATEGORY_6";

		// 獲得

		// ルーキーミッション
		public static readonly string RookieMission1 = "ACHIEVEMENT_ID_ROOKIE_MISSION_1";
		public static readonly string RookieMission2 = "ACHIEVEMENT_ID_ROOKIE_MISSION_2";
		public static readonly string RookieMission3 = "ACHIEVEMENT_ID_ROOKIE_MISSION_3";
		public static readonly string RookieMission4 = "ACHIEVEMENT_ID_ROOKIE_MISSION_4";
		public static readonly string RookieMission5 = "ACHIEVEMENT_ID_ROOKIE_MISSION_5";
		public static readonly string RookieMission6 = "ACHIEVEMENT_ID_ROOKIE_MISSION_6";
		public static readonly string RookieMission7 = "ACHIEVEMENT_ID_ROOKIE_MISSION_7";
		public static readonly string RookieMission8 = "ACHIEVEMENT_ID_ROOKIE_MISSION_8";
	}

	/// <summary>
	/// The send type is part of the preference key, so reveal and unlock of the same achievement
	/// are tracked separately.
	/// </summary>
	private enum SendType
	{
		Reveal,		// 公開・表示
		Unlock,		// 解除・完了
	}

	public static void UnlockRookieMissionAchievements(User user, UserRookieMission userRookieMission)
	{
		// ゲーム開始でクエストカテゴリコンプリート前までが解放される
		if (user.IsFinishTutorial)
		{
			RevealQuestCategoryAchievements();
		}

		// ルーキーミッションコンプリート済みの場合は解放
		if (user.RookieMissionCleared)
		{
			// Returning here skips the per-mission map, which is not needed once every mission
			// achievement has been sent.
			UnlockAllRookieMissionAchievements();
			return;
		}

		// ルーキーミッションクリア済みデータが有効かチェック
		if (userRookieMission == null ||
			userRookieMission.ClearedRookieMissionMap == null ||
			userRookieMission.ClearedRookieMissionMap.Map == null)
		{
			// A missing mission record or map means nothing further is unlocked.
			return;
		}

		// Only missions marked true are unlocked; ids outside 1 to 8 map to no achievement and are
		// skipped.
		foreach (KeyValuePair<int, bool> pair in userRookieMission.ClearedRookieMissionMap.Map)
		{
			if (pair.Value)
			{
				UnlockRookieMissionAchievement(pair.Key);
			}
		}
	}

	private static void UnlockRookieMissionAchievement(int rookieMissionID)
	{
		string achievementID = string.Empty;

		switch (rookieMissionID)
		{
		case 1: achievementID = AchievementID.RookieMission1; break;
		case 2: achievementID = AchievementID.RookieMission2; break;
		case 3: achievementID = AchievementID.RookieMission3; break;
		case 4: achievementID = AchievementID.RookieMission4; break;
		case 5: achievementID = AchievementID.RookieMission5; break;
		case 6: achievementID = AchievementID.RookieMission6; break;
		case 7: achievementID = AchievementID.RookieMission7; break;
		case 8: achievementID = AchievementID.RookieMission8; break;
		}

		// An empty id means the number had no matching case, so nothing is sent.
		if (!string.IsNullOrEmpty(achievementID))
		{
			SendUnlock(achievementID);
		}
	}

	private static void UnlockAllRookieMissionAchievements()
	{
		// SendUnlock filters out already-sent achievements per id, so calling this repeatedly
		// sends only the ones not yet logged.
		for (int rookieMissionID = 1; rookieMissionID <= 8; rookieMissionID++)
		{
			UnlockRookieMissionAchievement(rookieMissionID);
		}
	}

	private static void RevealQuestCategoryAchievements()
	{
		SendReveal(AchievementID.QuestCategory2);
		SendReveal(AchievementID.QuestCategory3);
		SendReveal(AchievementID.QuestCategory4);
		SendReveal(AchievementID.QuestCategory5);
		SendReveal(AchievementID.QuestCategory6);
	}

	public static void UnlockQuestCategoryAchievements(List<UserQuestCategory> userQuestCategories)
	{
		foreach (var userQuestCategory in userQuestCategories)
		{
			// Example: category 4 at a rate of 100 unlocks, while category 1 or 7, or any rate
			// below 100, is skipped.
			if (2 <= userQuestCategory.CategoryId && userQuestCategory.CategoryId <= 6 && userQuestCategory.QuestsCompletionRate >= 100)
			{
				UnlockQuestCategoryAchievement(userQuestCategory.CategoryId);
			}
		}
	}

	private static void UnlockQuestCategoryAchievement(int questCategoryID)
	{
		string achievementID = string.Empty;

		switch (questCategoryID)
		{
		case 2: achievementID = AchievementID.QuestCategory2; break;
		case 3: achievementID = AchievementID.QuestCategory3; break;
		case 4: achievementID = AchievementID.QuestCategory4; break;
		case 5: achievementID = AchievementID.QuestCategory5; break;
		case 6: achievementID = AchievementID.QuestCategory6; break;
		}

		if (!string.IsNullOrEmpty(achievementID))
		{
			SendUnlock(achievementID);
		}
	}

	// 非表示のアチーブメントを表示させる
	private static void SendReveal(string achievementID)
	{
		// The log is written only when the callback reports success, so a failed send is attempted
		// again on a later call.
		if (!IsAlreadySend(achievementID, SendType.Reveal))
		{
			SocialGameServerCommunicator.SendRevealAchievementToGoole(achievementID, (bool _result) =>
			{
				if (_result)
				{
					StoreSendLog(achievementID, SendType.Reveal);
				}
			});
		}
	}
	
	// アチーブメントを解除する
	private static void SendUnlock(string achievementID)
	{
		// Same once-only rule as SendReveal, under the Unlock key.
		if (!IsAlreadySend(achievementID, SendType.Unlock))
		{
			SocialGameServerCommunicator.SendUnlockAchievementToGoole(achievementID, (bool _result) =>
			{
				if (_result)
				{
					StoreSendLog(achievementID, SendType.Unlock);
				}
			});
		}
	}

	private static void StoreSendLog(string achievementID, SendType sendType)
	{
		PrefUtil.SetBool(ConvertAchievementIDToPrefKey(achievementID, sendType), true);
	}

	private static bool IsAlreadySend(string achievementID, SendType sendType)
	{
		return PrefUtil.GetBool(ConvertAchievementIDToPrefKey(achievementID, sendType), false);
	}

	private static string ConvertAchievementIDToPrefKey(string achievementID, SendType sendType)
	{
		// Example: an unlock of ACHIEVEMENT_ID_ROOKIE_MISSION_1 uses the key
		// "Achievement_Unlock_ACHIEVEMENT_ID_ROOKIE_MISSION_1".
		return string.Format("Achievement_{0}_{1}", sendType.ToString(), achievementID);
	}
}
