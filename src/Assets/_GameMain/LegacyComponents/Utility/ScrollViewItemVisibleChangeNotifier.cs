/*
 * Tracks which scroll view items are visible and raises a visible or an invisible callback only
 * when an item's state differs from the state last reported. The constructor runs the first pass,
 * and on that pass each non-null item is reported once because no earlier state exists.
 * ReloadVisibleItems forgets the stored states, so every item is reported again. FindVisibleItems
 * answers from the stored states rather than testing the items again.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// スクロールビューの項目が見えるようになった・見えなくなった時に知らせる
/// スクロール位置が変わるたびに UpdateVisibleItems を呼ぶ
/// 作った時点で一度判定し、見える項目・見えない項目をそれぞれ知らせる
/// </summary>
public class ScrollViewItemVisibleChangeNotifier
{
    private readonly List<UIWidget> items;
    private readonly Action<UIWidget> onChangeVisible;
    private readonly Action<UIWidget> onChangeInvisible;
    private readonly Func<UIWidget, bool> isVisible;

    // 項目ごとの最後に知らせた状態 (無ければまだ知らせていない)
    private readonly Dictionary<UIWidget, bool> visibleStates = new Dictionary<UIWidget, bool>();

    public ScrollViewItemVisibleChangeNotifier(List<UIWidget> items, Action<UIWidget> onChangeVisible, Action<UIWidget> onChangeInvisible, Func<UIWidget, bool> isVisible)
    {
        this.items = items ?? new List<UIWidget>();
        this.onChangeVisible = onChangeVisible;
        this.onChangeInvisible = onChangeInvisible;
        this.isVisible = isVisible;
        UpdateVisibleItems();
    }

    /// <summary>
    /// 見える状態が変わった項目を知らせる
    /// </summary>
    public void UpdateVisibleItems()
    {
        foreach (var item in items)
        {
            if (item == null)
            {
                continue;
            }
            // Without a predicate every item counts as invisible.
            bool visible = isVisible != null && isVisible(item);
            bool last;
            // An item seen for the first time is always reported; after that only changes are
            // reported.
            if (visibleStates.TryGetValue(item, out last) && last == visible)
            {
                continue;
            }
            visibleStates[item] = visible;
            var notify = visible ? onChangeVisible : onChangeInvisible;
            if (notify != null)
            {
                notify(item);
            }
        }
    }

    /// <summary>
    /// 状態を忘れて、全項目を知らせ直す
    /// </summary>
    public void ReloadVisibleItems()
    {
        // Clearing makes the next pass report every non-null item again, whether or not its state
        // changed.
        visibleStates.Clear();
        UpdateVisibleItems();
    }

    /// <summary>
    /// 今見えている (見えると知らせた) 項目
    /// </summary>
    public List<UIWidget> FindVisibleItems()
    {
        var result = new List<UIWidget>();
        foreach (var item in items)
        {
            bool visible;
            // This reflects the last reported state, which may lag behind the scroll position
            // until UpdateVisibleItems runs again.
            if (item != null && visibleStates.TryGetValue(item, out visible) && visible)
            {
                result.Add(item);
            }
        }
        return result;
    }
}
