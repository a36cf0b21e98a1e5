/*
 * Shows the progress of a quest's card events in fixed slots. SetUserQuestAndCardEventSummaries
 * stores the user's quest data and the event summaries, then renders them at once. Reload renders
 * again from the same stored data, so that setter must run first. Rendering hides every slot, then
 * turns one slot back on for each summary by index. The label and icon lists must therefore hold
 * at least as many entries as there are summaries.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

// クエストのイベント進捗をフルスクリーンダイアログに表示するためのViewModel
public class QuestEventProgressViewModel : EntityViewModel
{
	// UnityEditor上で定義するプロパティ
    [SerializeField]
    List<UILabel> EventSummaryNames;
    [SerializeField]
	List<UISprite> EventIconSprites;

    // ランタイムで設定するプロパティ
    public List<QuestCardEventSummary> QuestCardEventSummaries{ get; set; }
    public UserQuest UserQuest{ get; set; }

    // クエストに対するQuestCardEventSummaryとユーザのクエストデータをセットする
    public void SetUserQuestAndCardEventSummaries(UserQuest userQuest, List<QuestCardEventSummary> questCardEventSummaries)
    {
        UserQuest = userQuest;
        QuestCardEventSummaries = questCardEventSummaries;

		this.BindDataToView ();
    }

	// データ再読み込み
	public void Reload()
	{
		this.BindDataToView ();
	}

    protected override void BindDataToView()
    {
		// 半透明のカードを非表示で埋める
		foreach (UILabel questName in this.EventSummaryNames)
		{
			// Deactivating the label's parent hides the whole slot. Slots past the summary count
			// stay hidden when a reload has fewer summaries.
			questName.gameObject.transform.parent.gameObject.SetActive (false);
		}

		// 取得したヲカード情報で書き換える
		for (int i = 0; i < this.QuestCardEventSummaries.Count; i++)
		{
			// Hide Off
			this.EventSummaryNames [i].gameObject.transform.parent.gameObject.SetActive (true);

			// 初期設定
			EventSummaryNames[i].text = AppLocalization.Get ("Unknown");
			// Each slot starts as "Unknown" with a blank icon. It keeps that only if the user's
			// CardEventInfoMap has no entry for this summary's Id.
			QuestCardEventSummary cardEvent = this.QuestCardEventSummaries [i];
			EventIconSprites [i].spriteName = QuestEvent.GetIconSpriteName (QuestEvent.IconType.Blank);

			// ユーザーデータの有無に応じて、進捗情報を更新
			if (this.UserQuest.CardEventInfoMap != null && this.UserQuest.CardEventInfoMap.ContainsKey (cardEvent.Id))
			{
				CardEventInfo cardEventInfo = this.UserQuest.CardEventInfoMap [cardEvent.Id];
				// Passes when Num is at least 1 or equals EventsCount. With Num 0 and EventsCount
				// 3 the slot stays Unknown; with both at 0 it shows progress.
				if (cardEventInfo.Num == cardEventInfo.EventsCount || 1 <= cardEventInfo.Num)
				{
					EventSummaryNames[i].SetText (cardEvent.Name + " " + cardEventInfo.ProgressText ());
					// Cleared events get the colored icon and uncleared ones the mono icon. A rare
					// type other than Normal or Rare keeps the blank icon.
					if (cardEvent.RareType == QuestCardEventSummary.CardEventRareType.Normal)
					{
						if (cardEventInfo.Clear)
						{
							EventIconSprites [i].spriteName = QuestEvent.GetIconSpriteName (QuestEvent.IconType.Normal);
						}
						else
						{
							EventIconSprites [i].spriteName = QuestEvent.GetIconSpriteName (QuestEvent.IconType.NormalMono);
						}
					}
					else if (cardEvent.RareType == QuestCardEventSummary.CardEventRareType.Rare)
					{
						if (cardEventInfo.Clear)
						{
							EventIconSprites [i].spriteName = QuestEvent.GetIconSpriteName (QuestEvent.IconType.Rare);
						}
						else
						{
							EventIconSprites [i].spriteName = QuestEvent.GetIconSpriteName (QuestEvent.IconType.RareMono);
						}
					}
				}
			}
        }
    }
}
