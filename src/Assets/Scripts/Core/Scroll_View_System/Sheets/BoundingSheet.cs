/*
 * Keeps a list of widgets parented under this object and derives a rectangular boundary from their
 * corners, per enabled axis and widened by a margin. Initialize destroys the previous items,
 * adopts the new list keeping each item's local position, then recalculates. The two arrange
 * methods lay the items out as a row or a column, switch which axis is bounded, and recalculate.
 * Boundary returns the last computed box, so it goes stale when items move unless
 * RecalculateBounds, the Margin setter or an arrange method runs again.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoundingSheet : Sheet {
    public List<UIWidget> Items { get; private set; }

    [SerializeField] bool horizontalBounds;
    [SerializeField] bool verticalBounds;
    [SerializeField] float margin;

    [SerializeField] bool hideInvisibleItems;

    /// <summary>
    /// A null side means no limit on that side; a fresh value has every side null.
    /// </summary>
    BoundaryType boundary = new BoundaryType();

    public virtual void Initialize(List<UIWidget> items) {
        Clear();
        Items = items;

        // reparent transforms to the sheet gameobject while preserving local position
        foreach (var item in Items) {
            var localPosition = item.transform.localPosition;
            // Assigning parent keeps the world position, which changes the local position, so the
            // saved local position is written back to keep the layout relative to this sheet.
            item.transform.parent = gameObject.transform;
            item.transform.localPosition = localPosition;
        }

        RecalculateBounds();
    }

    public void Clear() {
        if (Items != null) {
            foreach (var item in Items) {
                Destroy(item.gameObject);
            }
            // This empties the list object itself, which is the same list the caller passed to
            // Initialize.
            Items.Clear();
        }
    }

    public void RecalculateBounds() {
        // Reset first so an axis that has been switched off ends up with null sides instead of
        // keeping old values.
        boundary = new BoundaryType();
        if (Items != null && Items.Count > 0) {
            foreach (UIWidget item in Items) {
                // local corners include pivot
                var corners = item.localCorners;
                foreach (var corner in corners) {
                    // The corner is in the item's own space; going to world space and back into
                    // the sheet's space takes the item's rotation and scale into account.
                    ExtendBoundary(transform.InverseTransformPoint(item.transform.TransformPoint(corner)));
                }
            }

            ApplyMargins();
        }
    }

    /// <summary>
    /// Grows a min/max box one point at a time; points at x = -10 and x = 30 give Left -10 and
    /// Right 30, and only the enabled axes are touched.
    /// </summary>
    void ExtendBoundary(Vector2 point) {
        if (horizontalBounds) {
            if (!boundary.Left.HasValue || boundary.Left.Value > point.x) boundary.Left = point.x;
            if (!boundary.Right.HasValue || boundary.Right.Value < point.x) boundary.Right = point.x;
        }

        if (verticalBounds) {
            if (!boundary.Bottom.HasValue || boundary.Bottom.Value > point.y) boundary.Bottom = point.y;
            if (!boundary.Top.HasValue || boundary.Top.Value < point.y) boundary.Top = point.y;
        }
    }

    void ApplyMargins() {
        // With margin 5 the box above becomes Left -15 and Right 35; null sides stay null.
        if (boundary.Left.HasValue) boundary.Left -= margin;
        if (boundary.Right.HasValue) boundary.Right += margin;
        if (boundary.Bottom.HasValue) boundary.Bottom -= margin;
        if (boundary.Top.HasValue) boundary.Top += margin;
    }

    public override BoundaryType Boundary {
        get {
            return boundary;
        }
    }

    public bool HorizontalBounds { get => horizontalBounds; set => horizontalBounds = value; }
    public bool VerticalBounds { get => verticalBounds; set => verticalBounds = value; }
    /// <summary>
    /// Only the margin setter recalculates; changing HorizontalBounds or VerticalBounds takes
    /// effect on the next recalculation.
    /// </summary>
    public float Margin {
        get => margin;
        set {
            margin = value;
            RecalculateBounds();
        }
    }

    public void ArrangeItemsWithEqualSpaces(GridSheet.OrientationType orientation = GridSheet.OrientationType.TopToBottom, float spacing = 0) {
        if (Items == null || Items.Count == 0) {
            return;
        }

        switch (orientation) {
            case GridSheet.OrientationType.LeftToRight: {
                    HorizontalBounds = true;
                    VerticalBounds = false;
                    float x = 0;
                    foreach (var item in Items) {
                        // Adding width times pivotOffset.x puts the left edge at x; a 100-wide
                        // item with pivot offset 0.5 gets its pivot at 50, and the next item
                        // starts at 100 plus spacing.
                        item.transform.localPosition = new Vector2(x + item.width * item.pivotOffset.x, 0);
                        x += item.width + spacing;
                    }
                    break;
                }
            case GridSheet.OrientationType.TopToBottom: {
                    HorizontalBounds = false;
                    VerticalBounds = true;
                    float y = 0;
                    foreach (var item in Items) {
                        // The column grows downward, so y falls and the pivot offset is subtracted
                        // to put each item's top edge at y.
                        item.transform.localPosition = new Vector2(0, y - item.height * item.pivotOffset.y);
                        y -= item.height + spacing;
                    }
                    break;
                }
        }

        RecalculateBounds();
    }

    public void ArrangeItemsWithEqualIntervals(GridSheet.OrientationType orientation = GridSheet.OrientationType.TopToBottom, float itemsInterval = 0) {
        if (Items == null || Items.Count == 0) {
            return;
        }

        switch (orientation) {
            case GridSheet.OrientationType.LeftToRight: {
                    HorizontalBounds = true;
                    VerticalBounds = false;
                    // A zero interval falls back to the first item's size, so same-sized items sit
                    // edge to edge.
                    if (itemsInterval == 0) {
                        itemsInterval = Items[0].width;
                    }

                    for (int i = 0; i < Items.Count; i++) {
                        // Pivots sit at exact multiples of the interval; unlike the equal-spaces
                        // layout, no pivot offset is applied.
                        Items[i].transform.localPosition = new Vector2(i * itemsInterval, 0);
                    }

                    break;
                }
            case GridSheet.OrientationType.TopToBottom: {
                    HorizontalBounds = false;
                    VerticalBounds = true;
                    if (itemsInterval == 0) {
                        itemsInterval = Items[0].height;
                    }

                    for (int i = 0; i < Items.Count; i++) {
                        Items[i].transform.localPosition = new Vector2(0, -i * itemsInterval);
                    }
                    break;
                }
        }

        RecalculateBounds();
    }
}
