/*
 * Builds a bounded list that scrolls freely on this GameObject. A BoundingSheet, set up from the
 * serialized axes and margin, holds the items. A SimpleScrollView in Smooth style scrolls that
 * sheet and drives the given scroll bars.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoundingScrollView : MonoBehaviour
{
  [SerializeField] private float margin = default(float);
  [SerializeField] private bool horizontalMovement;
  [SerializeField] private bool verticalMovement;
  [SerializeField] private UIScrollBar horizontalScrollBar;
  [SerializeField] private UIScrollBar verticalScrollBar;

  private SimpleScrollView scrollView;

  public void Initialize(List<UIWidget> items, UIWidget initialFocus = null)
  {
    var sheet = NGUITools.AddMissingComponent<BoundingSheet>(gameObject);
    sheet.HorizontalBounds = horizontalMovement;
    sheet.VerticalBounds = verticalMovement;
    sheet.Margin = margin;
    sheet.Initialize(items);
    scrollView = NGUITools.AddMissingComponent<SimpleScrollView>(gameObject);
    scrollView.Initialize(sheet, SimpleScrollView.Style.Smooth);
    scrollView.SetMovements(horizontalMovement, verticalMovement);
    scrollView.HorizontalScrollBar = horizontalScrollBar;
    scrollView.VerticalScrollBar = verticalScrollBar;
    // Centring relies on the movement flags set above, because AdjustScrollPosition only changes
    // axes whose movement is enabled.
    if (initialFocus != null)
    {
      scrollView.AdjustScrollPosition(initialFocus, SimpleScrollView.AdjustType.Center);
    }
  }
}
