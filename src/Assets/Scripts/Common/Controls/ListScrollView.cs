/*
 * Lays the given widgets out in one row or column through a LimitedGridSpreadSheet with one item
 * per row. It wraps the sheet in a SimpleScrollView that scrolls only along the chosen orientation
 * and sets the starting position. Spacing comes from the first item's size, so all items are laid
 * out on that pitch. Changes in the visible range are forwarded as the current scroll position
 * through OnChangeScrollPosition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 一列に並べた項目のスクロールビュー
/// </summary>
public class ListScrollView : MonoBehaviour
{
	[SerializeField] GridSheet.OrientationType orientation = GridSheet.OrientationType.TopToBottom;
	[SerializeField] UIScrollBar scrollBar;

	private SimpleScrollView scrollView;

	public Action<Vector2> OnChangeScrollPosition {
		get;
		set;
	}

	public void Initialize(List<UIWidget> items, UIWidget initialFocus = null)
	{
		if (items == null) {
			return;
		}

		// AddMissingComponent reuses components that are already present, so Initialize can run
		// again on the same object.
		scrollView = NGUITools.AddMissingComponent<SimpleScrollView>(gameObject);

		var sheet = NGUITools.AddMissingComponent<LimitedGridSpreadSheet>(gameObject);
		sheet.Orientation = orientation;
		sheet.ItemCountInRow = 1;
		// With an empty list the sheet keeps whatever intervals it already had.
		if (items.Count > 0) {
			sheet.ItemsIntervalX = items[0].width;
			sheet.ItemsIntervalY = items[0].height;
		}
		sheet.Initialize(items);

		scrollView.Initialize(sheet, SimpleScrollView.Style.Smooth);
		// Orientation values other than these two get no scroll bar, movement or start position
		// set here.
		switch (orientation) {
		case GridSheet.OrientationType.LeftToRight:
			scrollView.HorizontalScrollBar = scrollBar;
			scrollView.SetMovements(true, false);
			scrollView.HorizontalAlign = SimpleScrollView.HorizontalAlignType.Left;
			if (initialFocus != null) {
				scrollView.AdjustScrollPosition(initialFocus, SimpleScrollView.AdjustType.LeftEdge);
			} else {
				scrollView.RelativeScrollPosition = new Vector2(0f, 0f);
			}
			break;
		case GridSheet.OrientationType.TopToBottom:
			scrollView.VerticalScrollBar = scrollBar;
			scrollView.SetMovements(false, true);
			scrollView.VerticalAlign = SimpleScrollView.VerticalAlignType.Top;
			if (initialFocus != null) {
				scrollView.AdjustScrollPosition(initialFocus, SimpleScrollView.AdjustType.TopEdge);
			} else {
				scrollView.RelativeScrollPosition = new Vector2(0f, 1f);
			}
			break;
		}

		// Removing before adding keeps a single subscription when Initialize is called more than
		// once.
		scrollView.OnChangeVisibleRange -= OnChangeVisibleRange;
		scrollView.OnChangeVisibleRange += OnChangeVisibleRange;
	}

	void OnChangeVisibleRange(Rect rect)
	{
		if (OnChangeScrollPosition != null) {
			OnChangeScrollPosition.Invoke(scrollView.ScrollPosition);
		}
	}
}
