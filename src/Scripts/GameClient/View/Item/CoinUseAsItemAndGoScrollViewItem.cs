/*
 * A coin-use list item that turns its use button into a go button once the chosen count reaches
 * requiredCount. Initialize sets the starting count, and the overridden UpdateView applies the go
 * label after the base view refresh.
 */
using System;

/// <summary>
/// コインを回復アイテムの代わりに使って次へ進む項目
/// 使う数が進むのに必要な数に届いていれば、使うボタンが「進む」ボタンになる
/// </summary>
public class CoinUseAsItemAndGoScrollViewItem : CoinUseAsItemScrollViewItem
{
    private int requiredCount;
    private string goButtonText;

    /// <param name="recoverType">回復の種類</param>
    /// <param name="recoverableValue">回復できる量</param>
    /// <param name="requiredCount">進むのに必要な数 (AP はコインの枚数、LP は回復する量)</param>
    /// <param name="goButtonText">進むボタンの文言</param>
    /// <param name="onClickUse">使うボタンが押された時 (回復の種類, 使う数)</param>
    public void Initialize(Item.RecoverType recoverType, int recoverableValue, int requiredCount, string goButtonText, Action<Item.RecoverType, int> onClickUse)
    {
        this.requiredCount = requiredCount;
        this.goButtonText = goButtonText;
        Setup(recoverType, recoverableValue, onClickUse);
        // For LP, requiredCount is clamped to the range 1..maxUseCount. With max 5, a
        // requiredCount of 0 gives 1 and 8 gives 5, and at 5 the button stays "use". Any other
        // recover type starts at maxUseCount.
        useCount = (recoverType == Item.RecoverType.Lp) ? Math.Min(Math.Max(requiredCount, 1), maxUseCount) : maxUseCount;
        UpdateView();
    }

    protected override void UpdateView()
    {
        base.UpdateView();
        // The go label is applied only when there is a button, the count is reached and the text
        // is not empty. Otherwise the base text stays.
        if (useButton != null && useCount >= requiredCount && !string.IsNullOrEmpty(goButtonText))
        {
            useButton.ChangeText(goButtonText);
        }
    }
}
