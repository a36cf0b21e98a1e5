/*
 * Base for sheets that place items at a fixed step along one axis, rightward or downward, and
 * answer navigation queries by index. Subclasses turn the stored visible range into the center,
 * previous and next indices, and the snap and focus points read the position of the item at that
 * index. UpdateVisibleRange must run before these queries for them to reflect the view. For a
 * direction off the layout axis, the focus point is the current view center, which means no
 * movement.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GridSheet : Sheet {
    public enum OrientationType {
        LeftToRight,
        TopToBottom
    }

    [SerializeField] OrientationType orientation;
    public OrientationType Orientation { get => orientation; set => orientation = value; }

    /// <summary>
    /// Distance between item pivots in local units; it is also the side of the square used by the
    /// visibility test.
    /// </summary>
    [SerializeField] int itemsInterval;
    public int ItemsInterval { get => itemsInterval; set => itemsInterval = value; }

    [SerializeField] bool hideInvisibleItems;
    public bool HideInvisibleItems { get => hideInvisibleItems; set => hideInvisibleItems = value; }

    public List<UIWidget> Items { get; private set; }

    /// <summary>
    /// View rectangle in this sheet's local space, stored by UpdateVisibleRange.
    /// </summary>
    protected Rect visibleRange;

    public abstract int CurrentCenterItemIndex { get; }
    public abstract int PreviousItemIndex { get; }
    public abstract int NextItemIndex { get; }

    public virtual void Initialize(List<UIWidget> items) {
        Clear();
        Items = items;

        int i = 0;
        foreach (var item in Items) {
            // The local position changes here, but the switch below overwrites it.
            item.transform.parent = gameObject.transform;
            switch (orientation) {
                case OrientationType.LeftToRight: {
                        item.transform.localPosition = new Vector3(i * itemsInterval, 0, 0);
                        break;
                    }
                case OrientationType.TopToBottom: {
                        // Item i sits at y = -i * interval, so the list runs downward from the
                        // origin.
                        item.transform.localPosition = new Vector3(0, -i * itemsInterval, 0);
                        break;
                    }
            }
            i++;
        }
    }

    public void Clear() {
        if (Items != null) {
            foreach (var item in Items) {
                Destroy(item.gameObject);
            }
            Items.Clear();
        }
    }

    public override void UpdateVisibleRange(Rect range) {
        visibleRange = range;
        UpdateVisibleItems();
    }

    public override Vector2? PointToSnap {
        get {
            var centerItem = CurrentCenterItem;
            if (centerItem == null) {
                return null;
            }
            // The Vector3 position converts to a Vector2, dropping z.
            return centerItem.transform.localPosition;
        }
    }

    public virtual UIWidget CurrentCenterItem {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            // The index must lie within the list; subclasses clamp it or wrap it to ensure that.
            return Items[CurrentCenterItemIndex];
        }
    }

    public override Vector2? PreviousFocusPoint {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            return Items[PreviousItemIndex].transform.localPosition;
        }
    }

    public override Vector2? NextFocusPoint {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            return Items[NextItemIndex].transform.localPosition;
        }
    }

    public override Vector2? LeftFocusPoint {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            switch (orientation) {
                case OrientationType.LeftToRight:
                    return Items[PreviousItemIndex].transform.localPosition;
            }
            // Not the layout axis, so returning the view center means there is nothing to move to.
            return visibleRange.center;
        }
    }

    public override Vector2? RightFocusPoint {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            switch (orientation) {
                case OrientationType.LeftToRight:
                    return Items[NextItemIndex].transform.localPosition;
            }
            return visibleRange.center;
        }
    }

    public override Vector2? UpFocusPoint {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            switch (orientation) {
                case OrientationType.TopToBottom:
                    return Items[PreviousItemIndex].transform.localPosition;
            }
            return visibleRange.center;
        }
    }

    public override Vector2? DownFocusPoint {
        get {
            if (Items == null || Items.Count == 0) {
                return null;
            }
            switch (orientation) {
                case OrientationType.TopToBottom:
                    return Items[NextItemIndex].transform.localPosition;
            }
            return visibleRange.center;
        }
    }

    protected virtual void UpdateVisibleItems() {
        foreach (var item in Items) {
            // Square of side interval centered on the item; with interval 100 an item at (300, 0)
            // covers x from 250 to 350.
            var rect = new Rect(item.transform.localPosition.x - 0.5f * itemsInterval, item.transform.localPosition.y - 0.5f * itemsInterval, itemsInterval, itemsInterval);
            // With hiding off, active states are left untouched, including any items deactivated
            // earlier.
            if (HideInvisibleItems) {
                item.gameObject.SetActive(rect.Overlaps(visibleRange));
            }
        }
    }
}
