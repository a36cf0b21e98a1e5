/*
 * An item list entry that turns its use button into a go button once the chosen count reaches
 * requiredCount. Initialize sets the starting count, and the overridden UpdateView applies the
 * label after the base refresh.
 */
using System;

/// <summary>
/// 回復アイテムを使って次へ進む項目
/// 使う数が進むのに必要な数に届いていれば、使うボタンが「進む」ボタンになる
/// </summary>
public class ItemConsumeAndGoScrollViewItem : ItemConsumeScrollViewItem
{
    private int requiredCount;
    private string goButtonText;

    /// <param name="userItem">所持アイテム</param>
    /// <param name="recoverableValue">回復できる量</param>
    /// <param name="requiredCount">進むのに必要なアイテムの数</param>
    /// <param name="goButtonText">進むボタンの文言</param>
    /// <param name="onClickUse">使うボタンが押された時 (アイテム, 使う数)</param>
    public void Initialize(UserItem userItem, int recoverableValue, int requiredCount, string goButtonText, Action<UserItem, int> onClickUse)
    {
        this.requiredCount = requiredCount;
        this.goButtonText = goButtonText;
        Setup(userItem, recoverableValue, onClickUse);
        // Starts at requiredCount clamped to 1..maxUseCount. For example, with max 3 and
        // requiredCount 4 the count is 3, so the go label is not shown.
        useCount = Math.Min(Math.Max(requiredCount, 1), maxUseCount);
        UpdateView();
    }

    protected override void UpdateView()
    {
        base.UpdateView();
        if (useButton != null && useCount >= requiredCount && !string.IsNullOrEmpty(goButtonText))
        {
            useButton.ChangeText(goButtonText);
        }
    }
}
