/*
 * Lays out the given items in a grid inside an NGUI scroll view. Initialize destroys held items
 * missing from the new list, records the scroll view's position and clip offset on the first call
 * and restores them on later ones, reparents the items under the scroll view (or this object when
 * none is found), stores the margin and calls Reposition. Reposition sizes every cell from the
 * serialized values or the first non-null item's UIWidget, then steps from the clip region's
 * top-left corner. Reposition can also be called alone after reordering; it reuses the margin from
 * the last Initialize.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI の UIScrollView に ScrollViewItem を格子状に並べるスクロールビュー
/// 横スクロールでは上から下へ lineCount 個ずつ並べて右へ、縦スクロールでは左から右へ lineCount 個ずつ並べて下へ進む
/// 先頭の項目を表示領域の左上に置く
/// </summary>
public class EX_ScrollViewSimpleGrid : MonoBehaviour
{
  [SerializeField] private ScrollViewItem scrollViewItemPrefab;
  [SerializeField] private UIScrollView scrollView;
  [SerializeField, Header("Items in a column (horizontal) or a row (vertical).")]
  private int lineCount = 2;
  [SerializeField, Header("If 0, width/height of the 0th given item will be used.")]
  private float cellWidth = 0f;
  [SerializeField]
  private float cellHeight = 0f;

  private int margin;
  /// <summary>
  /// Set by the first ResetScrollPosition call that finds a panel; from then on the two values
  /// below are restored instead of recorded.
  /// </summary>
  private bool hasOrigin;
  private Vector3 originPosition;
  private Vector2 originClipOffset;

  /// <summary>項目のプレハブ (呼び出し側が生成して Initialize に渡す)</summary>
  public ScrollViewItem ScrollViewItemPrefab
  {
    get { return scrollViewItemPrefab; }
  }

  /// <summary>並べている項目</summary>
  public List<ScrollViewItem> ScrollViewItems { get; private set; }

  /// <summary>
  /// 項目をスクロールビューの下に並べ、スクロール位置を最初に戻す
  /// </summary>
  /// <param name="items">項目</param>
  /// <param name="margin">項目の間隔</param>
  public void Initialize(List<ScrollViewItem> items, int margin = 0)
  {
    RemoveOldItems(items);
    // Runs before layout because ViewTopLeft reads the panel's clip offset; without the reset the
    // grid would start from the current scroll position.
    ResetScrollPosition();
    var content = (GetScrollView() != null) ? GetScrollView().transform : transform;
    if (items != null)
    {
      foreach (var item in items)
      {
        if (item != null)
        {
          item.transform.SetParent(content, false);
        }
      }
    }
    this.margin = margin;
    Reposition(items);
  }

  /// <summary>
  /// 項目を与えられた順に並べ直す (並び替えの後など)
  /// </summary>
  public void Reposition(List<ScrollViewItem> items)
  {
    ScrollViewItems = items;
    if (items == null || items.Count == 0)
    {
      return;
    }

    var size = CellSize(items);
    var origin = ViewTopLeft() + new Vector2(size.x * 0.5f, -size.y * 0.5f);
    bool vertical = IsVertical();
    // A lineCount below 1 is treated as 1, which also keeps the modulo and division below away
    // from zero.
    int line = Mathf.Max(lineCount, 1);
    for (int i = 0; i < items.Count; i++)
    {
      var item = items[i];
      if (item == null)
      {
        continue;
      }
      int inLine = i % line;
      int lineIndex = i / line;
      int column = vertical ? inLine : lineIndex;
      int row = vertical ? lineIndex : inLine;
      item.transform.SetAsLastSibling();
      var z = item.transform.localPosition.z;
      // Cell size 200x100, margin 10, origin (-200, 150), column 1 and row 1 give (10, 40); null
      // items still use up their index, leaving a gap.
      item.transform.localPosition = new Vector3(
        origin.x + column * (size.x + margin),
        origin.y - row * (size.y + margin),
        z);
    }
  }

  private UIScrollView GetScrollView()
  {
    if (scrollView == null)
    {
      scrollView = GetComponentInChildren<UIScrollView>();
    }
    return scrollView;
  }

  private Vector2 CellSize(List<ScrollViewItem> items)
  {
    float width = cellWidth;
    float height = cellHeight;
    foreach (var item in items)
    {
      if (item == null)
      {
        continue;
      }
      var widget = item.GetComponent<UIWidget>();
      if (widget != null)
      {
        if (width <= 0f) width = widget.width;
        if (height <= 0f) height = widget.height;
      }
      // Only the first non-null item is checked; a serialized size above 0 wins per axis, and with
      // neither source the size stays 0.
      break;
    }
    return new Vector2(width, height);
  }

  private void RemoveOldItems(List<ScrollViewItem> newItems)
  {
    if (ScrollViewItems == null)
    {
      return;
    }
    foreach (var item in ScrollViewItems)
    {
      if (item != null && (newItems == null || !newItems.Contains(item)))
      {
        Destroy(item.gameObject);
      }
    }
  }

  // スクロール位置を最初の位置に戻す
  private void ResetScrollPosition()
  {
    var view = GetScrollView();
    if (view == null || view.panel == null)
    {
      return;
    }
    if (!hasOrigin)
    {
      hasOrigin = true;
      originPosition = view.transform.localPosition;
      originClipOffset = view.panel.clipOffset;
      return;
    }
    view.transform.localPosition = originPosition;
    view.panel.clipOffset = originClipOffset;
  }

  // 表示領域の左上 (スクロールビューのローカル座標)
  private Vector2 ViewTopLeft()
  {
    var view = GetScrollView();
    if (view == null || view.panel == null)
    {
      return Vector2.zero;
    }
    var region = view.panel.baseClipRegion;
    var center = view.panel.clipOffset + new Vector2(region.x, region.y);
    // baseClipRegion holds center and size: clip offset (0, -50) and region (0, 0, 600, 400) give
    // top-left (-300, 150).
    return center + new Vector2(-region.z * 0.5f, region.w * 0.5f);
  }

  private bool IsVertical()
  {
    var view = GetScrollView();
    // Any movement other than Vertical is laid out as horizontal.
    return view != null && view.movement == UIScrollView.Movement.Vertical;
  }
}
