/*
 * Shows one card event on the quest result screen as a name, a "(num/count)" progress label and an
 * icon chosen by rarity and clear state. Initialize draws the row from the state captured at quest
 * start and keeps it. UpdateView is then given the post-quest state and merges the two: it takes
 * the larger count and treats a clear in either as cleared. When neither state has a nonzero Num,
 * the row falls back to an unknown name, a hidden progress label and a blank icon. If Initialize
 * was never called, the stored snapshot stays null and UpdateView uses only the current state.
 */
using System;

using UnityEngine;

using GameKit;

public class QuestResultEventView : MonoBehaviour {
    [SerializeField]
    UILabel eventSummaryName;

    [SerializeField]
    UILabel progress;

    [SerializeField]
    UISprite icon;

    /// <summary>
    /// Snapshot from quest start, kept for UpdateView; null and a Num of 0 are both treated as "no
    /// card event".
    /// </summary>
    private CardEventInfo beforeCardEventInfo = null;

    /// <summary>
    /// クエスト開始時 が有効
    /// </summary>
    public void Initialize(QuestCardEventSummary cardEventSummary, CardEventInfo beforeCardEventInfo) {
        this.beforeCardEventInfo = beforeCardEventInfo;

        // A Num of 0 counts as no event, the same as a missing snapshot.
        if (beforeCardEventInfo != null && beforeCardEventInfo.Num != 0) {
            // CardEvent あり
            eventSummaryName.text = cardEventSummary.Name;
            progress.gameObject.SetActive(true);
            progress.text = String.Format("({0}/{1})", beforeCardEventInfo.Num, beforeCardEventInfo.EventsCount);

            // アイコン更新
            if (cardEventSummary.RareType == QuestCardEventSummary.CardEventRareType.Rare) {
                if (beforeCardEventInfo.Clear) {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.Rare);
                } else {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.RareMono);
                }
            } else {
                if (beforeCardEventInfo.Clear) {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.Normal);
                } else {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.NormalMono);
                }
            }
        } else {
            // CardEvent なし
            eventSummaryName.text = AppLocalization.Dictionary.Unknown;
            progress.gameObject.SetActive(false);
            icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.Blank);
        }
    }

    public void UpdateView(QuestCardEventSummary cardEventSummary, CardEventInfo currentCardEventInfo) {
        // ゲーム開始後が Nil なら更新しない
        if (currentCardEventInfo == null) {
            return;
        }

        // ゲーム開始前がない場合、ゲーム開始後が Nil でないなら更新する
        if (beforeCardEventInfo != null && beforeCardEventInfo.Num != 0 || currentCardEventInfo.Num != 0) {
            eventSummaryName.text = cardEventSummary.Name;
            progress.gameObject.SetActive(true);
            if (beforeCardEventInfo == null) {
                progress.text = String.Format("({0}/{1})", currentCardEventInfo.Num, currentCardEventInfo.EventsCount);
            } else {
                // Max keeps progress from moving backwards, e.g. start (3/5) and current Num 2
                // still shows "(3/5)"; the total always comes from the start snapshot.
                progress.text = String.Format("({0}/{1})", Mathf.Max(currentCardEventInfo.Num, beforeCardEventInfo.Num), beforeCardEventInfo.EventsCount);
            }

            // アイコン更新
            if (cardEventSummary.RareType == QuestCardEventSummary.CardEventRareType.Rare) {
                // A clear in either snapshot gives the full-color icon; only when neither is
                // cleared does the mono variant show.
                if (beforeCardEventInfo != null && beforeCardEventInfo.Clear || currentCardEventInfo.Clear) {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.Rare);
                } else {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.RareMono);
                }
            } else {
                if (beforeCardEventInfo != null && beforeCardEventInfo.Clear || currentCardEventInfo.Clear) {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.Normal);
                } else {
                    icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.NormalMono);
                }
            }
        } else {
            // ゲーム開始前がなく、ゲーム開始後が Nil ならブランクにする
            eventSummaryName.text = AppLocalization.Dictionary.Unknown;
            progress.gameObject.SetActive(false);
            icon.spriteName = QuestEvent.GetIconSpriteName(QuestEvent.IconType.Blank);
        }
    }
}
