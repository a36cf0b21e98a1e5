/*
 * Shows one bond bonus row and decides which of two states to show: a receive button or a received
 * mark. The bonus is bound to the LoveBonusViewModel on the same object. A tap on the button is
 * passed to whoever set ReceiveItem, with this item as the argument.
 */
using System;
using GameKit;
using UnityEngine;

/// <summary>
/// 絆ボーナス一覧の項目 (同じ GameObject の LoveBonusViewModel に絆ボーナスを表示する)
/// 絆ランクが届いていて未受け取りなら受け取りボタン、受け取り済みなら受け取り済みの印を出す
/// </summary>
[RequireComponent(typeof(LoveBonusViewModel))]
public class LoveBonusScrollViewItem : ScrollViewItem
{
    [SerializeField]
    private NavigationButton receiveButton;

    [SerializeField]
    private GameObject receivedMark;

    /// <summary>
    /// 受け取りボタンが押された時
    /// </summary>
    public Action<ScrollViewItem> ReceiveItem { get; set; }

    public void SetCharacterLoveAndBonus(UserCharacterLove characterLove, LoveBonus loveBonus)
    {
        // タップ時に呼び出し側がこの GameObject の LoveBonusViewModel から絆ボーナスを取り出す
        ComponentUtil.GetComponent<LoveBonusViewModel>(gameObject).BindEntityToView(loveBonus);

        // Counts as received only when the map has an entry for the bonus rank and that entry is
        // true. A missing key or a null map counts as not received.
        bool received = characterLove != null
            && characterLove.ReceivedRankBonusMap != null
            && characterLove.ReceivedRankBonusMap.ContainsKey(loveBonus.Rank)
            && characterLove.ReceivedRankBonusMap[loveBonus.Rank];
        // Example: character rank 5, bonus rank 3, no entry for 3 gives the button. The same with
        // an entry of true gives the mark. Rank 2 shows neither.
        bool receivable = characterLove != null && characterLove.Rank >= loveBonus.Rank && !received;

        UIUtil.TrySetActive(receivedMark, received);
        UIUtil.TrySetActive(receiveButton, receivable);
        if (receiveButton != null)
        {
            // Assigning rather than adding means a reused item does not call the handler twice.
            receiveButton.OnSelected = OnClickReceive;
        }
    }

    public void OnClickReceive()
    {
        if (ReceiveItem != null)
        {
            ReceiveItem(this);
        }
    }
}
