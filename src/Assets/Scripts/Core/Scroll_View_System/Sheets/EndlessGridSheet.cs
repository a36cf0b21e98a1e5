/*
 * Makes the grid wrap so scrolling never ends: each time the visible range changes, every item
 * moves to the copy of its slot nearest the view center. Index lookups are wrapped modulo the item
 * count, and Boundary is empty so the scroll is never limited.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessGridSheet : GridSheet {
    /// <summary>
    /// Fraction of an interval that shifts floor and ceil, so a view sitting exactly on an item
    /// counts as being on it, and previous and next step away from it.
    /// </summary>
    static readonly float NextItemAdjustment = 0.1f;

    public override void Initialize(List<UIWidget> scrollViewItems) {
        base.Initialize(scrollViewItems);
    }

    public override void UpdateVisibleRange(Rect range) {
        visibleRange = range;
        int i = 0;
        foreach (var item in Items) {
            item.transform.localPosition = WrapItemPosition(i);
            i++;
        }
        UpdateVisibleItems();
    }

    Vector3 WrapItemPosition(int index) {
        switch (Orientation) {
            case OrientationType.LeftToRight: {
                    // Item index goes to the period copy nearest the center; with interval 100, 5
                    // items and center x 1200, index 1 gives (100 - 1200) / 500 = -2.2, rounded to
                    // -2, so x = 100 * (1 + 10) = 1100.
                    return new Vector3((float)ItemsInterval * (index - Items.Count * Mathf.RoundToInt((index * ItemsInterval - visibleRange.center.x) / (ItemsInterval * Items.Count))), 0, 0);
                }
            case OrientationType.TopToBottom: {
                    // Same wrap for a column, with the center y negated because items run
                    // downward.
                    return new Vector3(0, (float)ItemsInterval * (-index + Items.Count * Mathf.RoundToInt((index * ItemsInterval + visibleRange.center.y) / (ItemsInterval * Items.Count))), 0);
                }
            default:
                return Vector3.zero;
        }
    }

    public override BoundaryType Boundary {
        get {
            // always return no bounds
            return new BoundaryType();
        }
    }

    int WrapItemIndex(int index) {
        if (index >= 0) {
            return index % Items.Count;
        } else {
            // Negative indices count back from the end: with 5 items, -1 gives 4 and -6 gives 5 -
            // 1 - 0 = 4.
            return Items.Count - 1 - (-index - 1) % Items.Count;
        }
    }

    public override int CurrentCenterItemIndex {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight:
                    return WrapItemIndex(Mathf.RoundToInt(visibleRange.center.x / ItemsInterval));
                case OrientationType.TopToBottom:
                    return WrapItemIndex(Mathf.RoundToInt(-visibleRange.center.y / ItemsInterval));
            }
            return 0;
        }
    }

    public override int PreviousItemIndex {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight:
                    // With the center at 3 intervals, 3 - 0.1 floors to 2 and 3 + 0.1 ceils to 4;
                    // at 3.5 they give 3 and 4.
                    return WrapItemIndex(Mathf.FloorToInt(visibleRange.center.x / ItemsInterval - NextItemAdjustment));
                case OrientationType.TopToBottom:
                    return WrapItemIndex(Mathf.FloorToInt(-visibleRange.center.y / ItemsInterval - NextItemAdjustment));
            }
            return 0;
        }
    }

    public override int NextItemIndex {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight:
                    return WrapItemIndex(Mathf.CeilToInt(visibleRange.center.x / ItemsInterval + NextItemAdjustment));
                case OrientationType.TopToBottom:
                    return WrapItemIndex(Mathf.CeilToInt(-visibleRange.center.y / ItemsInterval + NextItemAdjustment));
            }
            return 0;
        }
    }
}
