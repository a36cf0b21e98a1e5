/*
 * Non-wrapping grid: the boundary runs from half an interval before the first item to half an
 * interval after the last. Indices taken from the view center are clamped to the list range, so
 * navigation stops at both ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitedGridSheet : GridSheet {
    static readonly float NextItemAdjustment = 0.1f;

    public override void Initialize(List<UIWidget> scrollViewItems) {
        base.Initialize(scrollViewItems);
    }

    public override BoundaryType Boundary {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight: {
                        // With 4 items and interval 100 this gives Left -50 and Right 350.
                        return new BoundaryType(-0.5f * ItemsInterval,
                            (Items.Count - 0.5f) * ItemsInterval,
                            null,
                            null);
                    }
                case OrientationType.TopToBottom: {
                        // The column runs downward, so 4 items at interval 100 give Bottom -350
                        // and Top 50.
                        return new BoundaryType(null,
                               null,
                               (-Items.Count + 0.5f) * ItemsInterval,
                               0.5f * ItemsInterval);
                    }
            }
            return new BoundaryType();
        }
    }

    int ClampItemIndex(int index) {
        // Max runs before Min, so an empty list yields -1; the base focus points check for an
        // empty list before indexing.
        return System.Math.Min(Items.Count - 1, System.Math.Max(0, index));
    }

    Vector2 GetPositionForIndex(int index) {
        switch (Orientation) {
            case OrientationType.LeftToRight: {
                    return new Vector2(index * ItemsInterval, 0);
                }
            case OrientationType.TopToBottom: {
                    return new Vector2(0, -index * ItemsInterval);
                }
        }
        return Vector2.zero;
    }

    public override int CurrentCenterItemIndex {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight:
                    // A center x of 260 with interval 100 gives 2.6, rounded to 3; past either end
                    // the result is clamped.
                    return ClampItemIndex(Mathf.RoundToInt(visibleRange.center.x / ItemsInterval));
                case OrientationType.TopToBottom:
                    return ClampItemIndex(Mathf.RoundToInt(-visibleRange.center.y / ItemsInterval));
            }
            return 0;
        }
    }

    public override int PreviousItemIndex {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight:
                    return ClampItemIndex(Mathf.FloorToInt(visibleRange.center.x / ItemsInterval - NextItemAdjustment));
                case OrientationType.TopToBottom:
                    return ClampItemIndex(Mathf.FloorToInt(-visibleRange.center.y / ItemsInterval - NextItemAdjustment));
            }
            return 0;
        }
    }

    public override int NextItemIndex {
        get {
            switch (Orientation) {
                case OrientationType.LeftToRight:
                    return ClampItemIndex(Mathf.CeilToInt(visibleRange.center.x / ItemsInterval + NextItemAdjustment));
                case OrientationType.TopToBottom:
                    return ClampItemIndex(Mathf.CeilToInt(-visibleRange.center.y / ItemsInterval + NextItemAdjustment));
            }
            return 0;
        }
    }
}
