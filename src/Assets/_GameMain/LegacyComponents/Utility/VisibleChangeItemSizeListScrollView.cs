/*
 * Wraps a ListScrollView so callers learn when items scroll into or out of view. Initialize hands
 * the items to the scroll view and to a ScrollViewItemVisibleChangeNotifier. The notifier is built
 * with appear and disappear callbacks and the IsItemVisible test. Every scroll position change
 * then asks the notifier to update.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class VisibleChangeItemSizeListScrollView : MonoBehaviour
{
    [SerializeField]
    ListScrollView scrollView;
    public ListScrollView ScrollView
    {
        get { return scrollView; }
    }

    List<UIWidget> items;
    ScrollViewItemVisibleChangeNotifier visibleChangeNotifier;

    public bool IsInitialized
    {
        // True once Initialize has run with a non-null list.
        get { return items != null; }
    }

    public List<UIWidget> Items
    {
        get { return items; }
    }

    public void Initialize(List<UIWidget> items, UIWidget focusItem, Action<UIWidget, bool> onChangeVisibleState)
    {
        this.items = items;
        scrollView.Initialize(items, focusItem);
        visibleChangeNotifier = new ScrollViewItemVisibleChangeNotifier(items, (_item) =>
        {
            if(onChangeVisibleState != null)
            {
                onChangeVisibleState(_item, true);
            }
        }, (_item) =>
        {
            if(onChangeVisibleState != null)
            {
                onChangeVisibleState(_item, false);
            }
        }, (_item) =>
        {
            return IsItemVisible(scrollView, _item);
        });
        scrollView.OnChangeScrollPosition = (_rect) =>
        {
            visibleChangeNotifier.UpdateVisibleItems();
        };
    }

    public void ReloadVisibleState()
    {
        // Does nothing before Initialize.
        if(visibleChangeNotifier != null)
        {
            visibleChangeNotifier.ReloadVisibleItems();
        }
    }

    bool IsItemVisible(ListScrollView scrollView, UIWidget item)
    {
        // Only the vertical axis counts, and the item's y is offset by the scroll view's own y.
        var itemY = item.transform.localPosition.y + scrollView.transform.localPosition.y;
        var panelHeight = scrollView.GetComponent<UIPanel>().height;

        // Items up to two item heights past the panel edge count as visible. For example, panel
        // height 400 and item height 50 give a limit of 300, so an item at y -250 is visible and
        // one at -350 is not.
        return Mathf.Abs(itemY) < (panelHeight / 2f) + (item.height * 2);
    }
}
