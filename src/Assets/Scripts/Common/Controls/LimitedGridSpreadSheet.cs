/*
 * Lays out widgets in a grid with a fixed number of items per row, stacking rows along the scroll
 * direction, then reports scroll bounds from the number of rows it built. Initialize must run
 * before Boundary is read, because rowCount is only set there.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitedGridSpreadSheet : GridSheet
{
	int rowCount;

	public int ItemsIntervalX {
		get;
		set;
	}
	public int ItemsIntervalY {
		get;
		set;
	}
	public int ItemCountInRow {
		get;
		set;
	}

	public override void Initialize(List<UIWidget> items)
	{
		base.Initialize(items);

		rowCount = 0;
		var itemCountInRow = 0;
		foreach (var widget in items) {
			widget.transform.parent = gameObject.transform;
			// When the current row is full, a new row starts; if ItemCountInRow is zero, even the
			// first item opens row 1.
			if (itemCountInRow >= ItemCountInRow) {
				rowCount++;
				itemCountInRow = 0;
			}
			switch (Orientation) {
			case OrientationType.LeftToRight:
				// Centres each row on zero: with 3 items per row and a 100 interval, the offset is
				// 150 - 50 = 100, so the items sit at y 100, 0 and -100.
				var firstItemOffsetY = ItemCountInRow * 0.5f * ItemsIntervalY - 0.5f * ItemsIntervalY;
				widget.transform.localPosition = new Vector2(rowCount * ItemsIntervalX, firstItemOffsetY - itemCountInRow * ItemsIntervalY);
				break;
			case OrientationType.TopToBottom:
				var firstItemOffsetX = - (ItemCountInRow * 0.5f * ItemsIntervalX) + 0.5f * ItemsIntervalX;
				widget.transform.localPosition = new Vector2(firstItemOffsetX + itemCountInRow * ItemsIntervalX, -rowCount * ItemsIntervalY);
				break;
			}
			itemCountInRow++;
		}
		// Counts the last, partly filled row, so 7 items at 3 per row give rowCount 3.
		if (itemCountInRow > 0) {
			rowCount++;
		}
	}

	public override BoundaryType Boundary {
		get {
			switch (Orientation) {
			case OrientationType.LeftToRight:
				// Extends half an interval past the centres of the first and last rows.
				return new BoundaryType(-0.5f * ItemsIntervalX, (rowCount - 0.5f) * ItemsIntervalX, null, null);
			case OrientationType.TopToBottom:
				return new BoundaryType(null, null, (-rowCount + 0.5f) * ItemsIntervalY, 0.5f * ItemsIntervalY);
			default:
				return new BoundaryType();
			}
		}
	}

	public override int CurrentCenterItemIndex {
		get {
			return 0;
		}
	}

	public override int PreviousItemIndex {
		get {
			return 0;
		}
	}

	public override int NextItemIndex {
		get {
			return 0;
		}
	}
}
