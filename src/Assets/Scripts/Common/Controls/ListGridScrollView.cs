/*
 * Sets up a scrollable grid on this object. It adds a scroll view and a grid sheet, sizes grid
 * cells from the first item, and fits as many items per row as the panel allows. It then locks
 * scrolling to one axis and sets the starting position. Each scroll-range change is passed on to
 * OnChangeScrollPosition as the scroll position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ListGridScrollView : MonoBehaviour
{
	[SerializeField] GridSheet.OrientationType orientation = GridSheet.OrientationType.TopToBottom;
	[SerializeField] UIScrollBar scrollBar;

	public List<UIWidget> Items {
		get;
		private set;
	}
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
		Items = items;

		// Reuses components that are already present, so Initialize can run again on the same
		// object.
		scrollView = NGUITools.AddMissingComponent<SimpleScrollView>(gameObject);

		var gridSpreadSheet = NGUITools.AddMissingComponent<LimitedGridSpreadSheet>(gameObject);
		gridSpreadSheet.Orientation = orientation;
		// Every cell takes the first item's size; for an empty list the intervals and
		// ItemCountInRow stay unchanged.
		if (items.Count > 0) {
			gridSpreadSheet.ItemsIntervalX = items[0].width;
			gridSpreadSheet.ItemsIntervalY = items[0].height;
			switch (gridSpreadSheet.Orientation) {
			case GridSheet.OrientationType.LeftToRight:
				// Integer division: a panel 500 high with items 120 high gives 4 items per row.
				gridSpreadSheet.ItemCountInRow = (int)scrollView.GetComponent<UIPanel>().height / gridSpreadSheet.ItemsIntervalY;
				break;
			case GridSheet.OrientationType.TopToBottom:
				gridSpreadSheet.ItemCountInRow = (int)scrollView.GetComponent<UIPanel>().width / gridSpreadSheet.ItemsIntervalX;
				break;
			}
		}
		// The grid must have its intervals and row length set before it places the items.
		gridSpreadSheet.Initialize(items);

		scrollView.Initialize(gridSpreadSheet);
		switch (orientation) {
		case GridSheet.OrientationType.LeftToRight:
			scrollView.HorizontalScrollBar = scrollBar;
			scrollView.SetMovements(true, false);
			scrollView.HorizontalAlign = SimpleScrollView.HorizontalAlignType.Left;
			if (initialFocus != null) {
				scrollView.AdjustScrollPosition(initialFocus, SimpleScrollView.AdjustType.LeftEdge);
			} else {
				// With no focus item, the view starts at a fixed relative position on the scroll
				// axis.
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

		// The handler is removed before it is added, so calling Initialize again does not
		// subscribe it twice.
		scrollView.OnChangeVisibleRange -= OnChangeVisibleRange;
		scrollView.OnChangeVisibleRange += OnChangeVisibleRange;
	}

	void OnChangeVisibleRange (Rect rect)
	{
		if (OnChangeScrollPosition != null) {
			OnChangeScrollPosition.Invoke(scrollView.ScrollPosition);
		}
	}
}
