/*
 * Modal dialog for picking which owned items to bring into a quest. Initialize can replace the
 * title and messages, shows the empty message for a null or empty list, and otherwise builds one
 * row per item with a positive count. Items whose ItemId is in selectedItemIds start out selected.
 * Rows report each toggle through OnSelectUserItem, which keeps SelectedUserItems current, and the
 * caller reads that list after the dialog closes.
 */
using System;
using System.Collections.Generic;

using GameKit;

using UnityEngine;

public class QuestDetailItemDialogView : TweenView
{
    [SerializeField]
    private ListScrollView scrollView;

    [SerializeField]
    private QuestDetailItemDialogViewScrollViewItem itemPrefab;

    [SerializeField]
    private UIScrollBar scrollBar;

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel noItemMessage;

    [SerializeField]
    private UILabel noticeMessage;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/QuestDetail/QuestDetailItemDialogView"); }
    }

    /// <summary>
    /// Reset on every Initialize. Filled first by pre-selected rows and then changed by row
    /// toggles.
    /// </summary>
    public List<UserItem> SelectedUserItems { get; private set; }

    public void Initialize(List<UserItem> userItems, List<int> selectedItemIds, string title = null, string noItemMessage = null, string noticeMessage = null)
    {
        if (title != null)
        {
            UIUtil.TrySetText(this.title, title);
        }

        if (noItemMessage != null)
        {
            UIUtil.TrySetText(this.noItemMessage, noItemMessage);
        }

        if (noticeMessage != null)
        {
            UIUtil.TrySetText(this.noticeMessage, noticeMessage);
        }

        // Both are hidden first, and one of them is shown again below, depending on whether the
        // list has entries.
        UIUtil.TrySetActive(scrollBar, false);
        UIUtil.TrySetActive(this.noItemMessage, false);

        SelectedUserItems = new List<UserItem>();

        // The empty message depends only on the list being null or empty. If every item has a
        // count of 0, no rows are built and the message stays hidden.
        if (ListUtil.IsNullOrEmpty(userItems))
        {
            UIUtil.TrySetActive(this.noItemMessage, true);
        }
        else
        {
            UIUtil.TrySetActive(scrollBar, true);

            List<UIWidget> widgets = new List<UIWidget>();

            foreach (UserItem item in userItems)
            {
                // Items with a count of 0 or less get no row, so they are never added to
                // SelectedUserItems even when their id was pre-selected.
                if (item.ItemsCount <= 0)
                {
                    continue;
                }

                QuestDetailItemDialogViewScrollViewItem scrollViewItem = CreateScrollViewItem(item, !ListUtil.IsNullOrEmpty(selectedItemIds) && selectedItemIds.Contains(item.ItemId));
                UIWidget widget = scrollViewItem.GetComponent<UIWidget>();
                widgets.Add(widget);
            }

            scrollView.Initialize(widgets, null);
        }
    }

    private QuestDetailItemDialogViewScrollViewItem CreateScrollViewItem(UserItem userItem, bool selected)
    {
        if (selected)
        {
            // Pre-selected items enter the list here, as their rows are created, so the list
            // matches the rows' starting state.
            SelectedUserItems.Add(userItem);
        }

        GameObject go = GameKit.GameObjectUtil.CreateGameObject(itemPrefab.gameObject, scrollView.gameObject);
        QuestDetailItemDialogViewScrollViewItem item = go.GetComponent<QuestDetailItemDialogViewScrollViewItem>();
        item.Initialize(userItem, selected, OnSelectUserItem);
        return item;
    }

    public void OnSelectUserItem(UserItem userItem, bool selected)
    {
        // The Contains checks stop duplicates when selecting and skip removal when deselecting an
        // item that is not in the list.
        if (selected && !SelectedUserItems.Contains(userItem))
        {
            SelectedUserItems.Add(userItem);
        }
        else if (!selected && SelectedUserItems.Contains(userItem))
        {
            SelectedUserItems.Remove(userItem);
        }
    }
}
