/*
 * Lists a quest's mission names and lights a trophy for each mission the user completed.
 * SetQuestAndUserQuest stores both values and renders; Reload renders again from them. Labels and
 * trophies are matched to missions by index.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

// クエストのミッション情報をフルスクリーンダイアログに表示するためのViewModel
public class QuestMissionInfoViewModel : EntityViewModel
{
    [SerializeField]
    List<UILabel> MissionNames;
	[SerializeField]
	List<UISprite> MissionTrophies;

	// ランタイムで設定するプロパティ
    public Quest Quest{ get; set; }
    public UserQuest UserQuest{ get; set; }

    public void SetQuestAndUserQuest(Quest quest, UserQuest userQuest)
    {
        Quest = quest;
        UserQuest = userQuest;
        BindDataToView();
    }

	// データ再読み込み
	public void Reload()
	{
		this.BindDataToView ();
	}

    protected override void BindDataToView()
    {
		for (int i = 0; i < Quest.Missions.Count; i++)
		{
			var mission = Quest.Missions [i];
			MissionNames [i].SetText (mission.Name);

			// ミッションセット完了済み＆ミッション達成済みかどうかチェック後、是であれば完了フラグ（王冠）を点灯
			if (this.UserQuest != null && this.UserQuest.Clear)
			{
				if (this.UserQuest.CompletedMissionMap.ContainsKey (mission.Id) && this.UserQuest.CompletedMissionMap [mission.Id])
				{
					if( this.MissionTrophies != null )
					{
						this.MissionTrophies [i].gameObject.SetActive (true);
					}
				}
			}
		}
    }
}
