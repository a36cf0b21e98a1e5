/*
 * Drives a vertically centering scroll view so that the item nearest the center is drawn larger
 * and the others shrink with distance, giving a curved look. Initialize takes the item spacing
 * from the first item's height and opens the scroll view on the clamped initial index. It also
 * builds a visibility notifier that reports items entering or leaving view through one callback.
 * Each scroll position change reports any focus change, rescales and shifts every item's image,
 * then refreshes visibility. Tapping an item pages one step toward it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CurvedScrollSelector : MonoBehaviour
{
    [SerializeField]
    LimitedCenteringScrollView scrollView;
    [SerializeField]
    ArrowButton arrowButton;

    List<CurvedScrollSelectorItem> items;

    int currentFocusIndex = 0;
    /// <summary>
    /// The scaling math treats every item as this far from its neighbours.
    /// </summary>
    float itemsInterval;

    /// <summary>
    /// Scale of the item exactly at center: 1.2 draws it 20% larger.
    /// </summary>
    static float FocusScaleRatio = 1.2F;

    public Action<int, int> OnChangeCurrentFocusIndex { get; set; }

    ScrollViewItemVisibleChangeNotifier visibleChangeNotifier;

    public int CurrentFocusIndex { get { return scrollView.CurrentCenterItemIndex; } }

    public void Initialize(List<CurvedScrollSelectorItem> items, int initialFocusIndex, Action<CurvedScrollSelectorItem, bool> onChangeVisibleState)
    {
        this.items = items;
        var itemWidgets = new List<UIWidget>();

        foreach (var item in items)
        {
            var itemWidget = item.GetComponent<UIWidget>();
            itemWidgets.Add(itemWidget);
        }

        // The list must hold at least one item, because spacing is read from index 0.
        itemsInterval = itemWidgets[0].height;
        SetUpScrollView(itemWidgets, initialFocusIndex);

        visibleChangeNotifier = new ScrollViewItemVisibleChangeNotifier(
            itemWidgets,
            (UIWidget _item) =>
            {
                if (onChangeVisibleState != null)
                {
                    onChangeVisibleState(_item.GetComponent<CurvedScrollSelectorItem>(), true);
                }
            },
            (UIWidget _item) =>
            {
                if (onChangeVisibleState != null)
                {
                    onChangeVisibleState(_item.GetComponent<CurvedScrollSelectorItem>(), false);
                }
            },
            (UIWidget _item) =>
            {
                return IsItemVisible(_item);
            }
        );
    }

    void SetUpScrollView(List<UIWidget> itemWidgets, int initialFocusIndex)
    {
        // An out-of-range start index is clamped: 7 with 5 items becomes 4, and -1 becomes 0.
        currentFocusIndex = Mathf.Clamp(initialFocusIndex, 0, items.Count - 1);
        scrollView.Initialize(itemWidgets, itemWidgets[currentFocusIndex]);
        scrollView.OnChangeScrollPosition += OnChangeScrollPosition;

        if (arrowButton != null)
        {
            arrowButton.Initialize(scrollView.PagingPrevious, scrollView.PagingNext);
        }
    }

    void OnChangeScrollPosition(Vector2 position)
    {
        int currentCenterIndex = scrollView.CurrentCenterItemIndex;

        // The handler receives the old index first and the new one second, before the stored index
        // is updated.
        if (currentFocusIndex != currentCenterIndex)
        {
            if (OnChangeCurrentFocusIndex != null)
            {
                OnChangeCurrentFocusIndex(currentFocusIndex, currentCenterIndex);
            }
            currentFocusIndex = currentCenterIndex;
        }

        foreach (var item in items)
        {
            float diffPosY = item.transform.localPosition.y - position.y;

            // With itemsInterval 100, a distance of 0 gives scale 1.2, 50 gives 1.1, and 100 or
            // more gives 1.
            float scale = 1 + Mathf.Max(0, (FocusScaleRatio - 1) * (1 - (Mathf.Abs(diffPosY / itemsInterval))));
            // Items within one interval get no offset. Beyond that, the offset grows to at most
            // interval × 0.1 toward the center: a distance of 150 gives -5 and 250 gives -10.
            float offsetY = Mathf.Clamp(Mathf.Abs(diffPosY) - itemsInterval, 0, itemsInterval)
                            * -Mathf.Sign(diffPosY) * (FocusScaleRatio - 1) / 2;

            item.SetImageOffset(new Vector2(0, offsetY), scale);
        }

        visibleChangeNotifier.UpdateVisibleItems();
    }

    bool IsItemVisible(UIWidget item)
    {
        var offset = item.transform.localPosition.y + scrollView.transform.localPosition.y;
        var height = scrollView.GetComponent<UIPanel>().height;
        // An item counts as visible within half the panel height plus two item heights. For a
        // 600-high panel and 100-high items, that means |offset| < 500.
        return Mathf.Abs(offset) < height / 2 + (item.height * 2);
    }

    public void OnClickItem(CurvedScrollSelectorItem item)
    {
        var index = items.IndexOf(item);

        // Any item before the focus pages back one step and any item after pages forward one step,
        // however far away it is. Tapping the focused item does nothing.
        if (index < currentFocusIndex)
        {
            scrollView.PagingPrevious();
        }
        else if (index > currentFocusIndex)
        {
            scrollView.PagingNext();
        }
    }
}
