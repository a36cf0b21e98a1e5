/*
 * Passes NGUI touch events on this object to the nearest SimpleScrollView above it: press begins a
 * drag, release ends it, each drag event continues it, and scroll input passes its delta.
 */
using UnityEngine;

/// <summary>
/// 項目 (ボタンなど) の上で始めたドラッグを、親の SimpleScrollView のスクロールとして渡す
/// </summary>
public class SimpleScrollDragListener : MonoBehaviour
{
  private SimpleScrollView scrollView;

  private SimpleScrollView ScrollView
  {
    get
    {
      if (scrollView == null)
      {
        scrollView = gameObject.GetComponentInParent<SimpleScrollView>();
      }
      return scrollView;
    }
  }

  void OnPress(bool pressed)
  {
    var view = ScrollView;
    // NGUI sends these messages to disabled components too, so the enabled check is what turns
    // forwarding off.
    if (view == null || !enabled)
    {
      return;
    }
    if (pressed)
    {
      view.BeginDrag();
    }
    else
    {
      view.EndDrag();
    }
  }

  void OnDrag(Vector2 delta)
  {
    var view = ScrollView;
    if (view != null && enabled)
    {
      view.Drag();
    }
  }

  void OnScroll(float delta)
  {
    var view = ScrollView;
    if (view != null && enabled)
    {
      view.Scroll(delta);
    }
  }
}
