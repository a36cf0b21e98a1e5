/*
 * Builds a snapping scroller on one axis over a LimitedGridSheet on this GameObject, with queries
 * for the centred index and whether more pages exist. Initialize configures the sheet and fills in
 * itemsInterval from the first item when it is 0. It then attaches a Snap-style SimpleScrollView
 * on the orientation's axis with that axis's bar and optionally centres an item. Finally it
 * subscribes to the scroll view's per-frame visible-range event, which feeds the page guide and
 * OnChangeScrollPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LimitedCenteringScrollView : MonoBehaviour
{
  [SerializeField] public AbstractPageGuide pageGuide;
  [SerializeField] private GridSheet.OrientationType orientation;
  [SerializeField, Header("If 0, width/height of the 0th given item will be used.")]
  private int itemsInterval = 0;
  [SerializeField] private UIScrollBar scrollBar;
  
  private SimpleScrollView scrollView;
  private LimitedGridSheet limitedGridSheet;

  public Action<Vector2> OnChangeScrollPosition;

  public void Initialize(List<UIWidget> items, UIWidget initialFocus = null)
  {
    limitedGridSheet = NGUITools.AddMissingComponent<LimitedGridSheet>(gameObject);
    limitedGridSheet.Orientation = orientation;
    // Takes the width of items[0] for LeftToRight and its height for TopToBottom. Once inferred,
    // the field keeps that value for later calls.
    if (items != null && items.Count > 0 && itemsInterval == 0)
    {
      switch (limitedGridSheet.Orientation)
      {
        case GridSheet.OrientationType.LeftToRight :
          itemsInterval = items[0].width;
          break;
        case GridSheet.OrientationType.TopToBottom :
          itemsInterval = items[0].height;
          break;
      }
    }
    limitedGridSheet.ItemsInterval = itemsInterval;
    limitedGridSheet.Initialize(items);
    scrollView = NGUITools.AddMissingComponent<SimpleScrollView>(gameObject);
    switch (orientation)
    {
      case GridSheet.OrientationType.LeftToRight:
        scrollView.HorizontalScrollBar = scrollBar;
        scrollView.SetMovements(true, false);
        break;
      case GridSheet.OrientationType.TopToBottom:
        scrollView.VerticalScrollBar = scrollBar;
        scrollView.SetMovements(false, true);
        break;
    }
    scrollView.Initialize(limitedGridSheet, SimpleScrollView.Style.Snap);
    if (initialFocus != null)
    {
      scrollView.AdjustScrollPosition(initialFocus, SimpleScrollView.AdjustType.Center);
    }
    if (pageGuide != null)
    {
      pageGuide.Initialize(items.Count);
    }
    // Removing before adding leaves exactly one handler however often Initialize runs.
    scrollView.OnChangeVisibleRange -= OnChangeVisibleRange;
    scrollView.OnChangeVisibleRange += OnChangeVisibleRange;
  }

  private void OnChangeVisibleRange(Rect rect)
  {
    if (pageGuide != null)
    {
      pageGuide.CurrentIndex = limitedGridSheet.CurrentCenterItemIndex;
    }
    if (OnChangeScrollPosition != null)
    {
      OnChangeScrollPosition(scrollView.ScrollPosition);
    }
  }

  public UIWidget CurrentCenterItem
  {
    get
    {
      if (limitedGridSheet == null) return null;
      return limitedGridSheet.CurrentCenterItem;
    }
  }

  public int CurrentCenterItemIndex
  {
    get
    {
      // Reads as index 0 before Initialize has created the sheet.
      if (limitedGridSheet == null) return 0;
      return limitedGridSheet.CurrentCenterItemIndex;
    }
  }

  public void PagingPrevious()
  {
    if (scrollView != null)
    {
      scrollView.PagingPrevious();
    }
  }

  public void PagingNext()
  {
    if (scrollView != null)
    {
      scrollView.PagingNext();
    }
  }

  public bool HasPreviousPage
  {
    get
    { 
      // False while the first item is centred, and before Initialize.
      return limitedGridSheet != null && limitedGridSheet.CurrentCenterItemIndex > 0; 
    }
  }

  public bool HasNextPage
  {
    get
    { 
      // True while the centred index is below the last. For an empty list Count − 1 is −1, so the
      // result is false.
      return limitedGridSheet != null && limitedGridSheet.CurrentCenterItemIndex < limitedGridSheet.Items.Count - 1; 
    }
  }
}
