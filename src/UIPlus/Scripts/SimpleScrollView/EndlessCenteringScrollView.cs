/*
 * Sets up a snapping carousel on one axis over an EndlessGridSheet on this GameObject, and reports
 * its progress. Initialize configures the sheet, works out the item spacing when none is set, and
 * attaches a SimpleScrollView in Snap style locked to the orientation's axis. The scroll view
 * raises its visible-range event every frame. That event updates the optional page guide and
 * forwards the scroll position to OnChangeScrollPosition.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EndlessCenteringScrollView : MonoBehaviour
{
  [SerializeField] private AbstractPageGuide pageGuide = default(AbstractPageGuide);
  [SerializeField] private GridSheet.OrientationType orientation;
  [SerializeField, Header("If 0, width/height of the 0th given item will be used.")]
  private int itemsInterval = 0;
  [SerializeField] private UIScrollBar scrollBar;

  private SimpleScrollView scrollView;
  private EndlessGridSheet endlessGridSheet;

  public Action<Vector2> OnChangeScrollPosition;

  public void Initialize(List<UIWidget> items, UIWidget initialFocus = null)
  {
    endlessGridSheet = NGUITools.AddMissingComponent<EndlessGridSheet>(gameObject);
    endlessGridSheet.Orientation = orientation;
    // When itemsInterval is 0, a LeftToRight sheet of 200 px wide items gets 200. The inferred
    // value is written back to the field, so later Initialize calls reuse it even if the items
    // change.
    if (items != null && items.Count > 0 && itemsInterval == 0)
    {
      switch (endlessGridSheet.Orientation)
      {
        case GridSheet.OrientationType.LeftToRight :
          itemsInterval = items[0].width;
          break;
        case GridSheet.OrientationType.TopToBottom :
          itemsInterval = items[0].height;
          break;
      }
    }
    endlessGridSheet.ItemsInterval = itemsInterval;
    endlessGridSheet.Initialize(items);
    scrollView = NGUITools.AddMissingComponent<SimpleScrollView>(gameObject);
    switch (orientation)
    {
      case GridSheet.OrientationType.LeftToRight:
        scrollView.HorizontalScrollBar = scrollBar;
        // Only the orientation's axis moves, and only its bar is attached. Movements are set
        // before the centring below, which skips disabled axes.
        scrollView.SetMovements(true, false);
        break;
      case GridSheet.OrientationType.TopToBottom:
        scrollView.VerticalScrollBar = scrollBar;
        scrollView.SetMovements(false, true);
        break;
    }
    scrollView.Initialize(endlessGridSheet, SimpleScrollView.Style.Snap);
    if (initialFocus != null)
    {
      scrollView.AdjustScrollPosition(initialFocus, SimpleScrollView.AdjustType.Center);
    }
    if (pageGuide != null)
    {
      pageGuide.Initialize(items.Count);
    }
    // Removing the handler before adding it keeps a single subscription when Initialize is called
    // again.
    scrollView.OnChangeVisibleRange -= OnChangeVisibleRange;
    scrollView.OnChangeVisibleRange += OnChangeVisibleRange;
  }

  private void OnChangeVisibleRange(Rect rect)
  {
    if (pageGuide != null)
    {
      pageGuide.CurrentIndex = endlessGridSheet.CurrentCenterItemIndex;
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
      if (endlessGridSheet == null) return null;
      return endlessGridSheet.CurrentCenterItem;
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
}
