/*
 * One row in the item-selection dialog. It binds the user item and its item data to the view,
 * shows a highlight for a selected usable item or a disabled overlay for an item not usable in the
 * quest, and on a tap flips its own selected flag and reports the new state to its owner.
 */
using System;
using UnityEngine;

public class QuestDetailItemDialogViewScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private UserItemViewModel userItemViewModel;

    [SerializeField]
    private ItemViewModel itemViewModel;

    [SerializeField]
    private GameObject selection;

    [SerializeField]
    private GameObject disabled;

    private UserItem userItem;
    private Action<UserItem, bool> onSelectUserItem;
    private bool selected;

    public void Initialize(UserItem userItem, bool selected, Action<UserItem, bool> onSelectUserItem)
    {
        this.userItem = userItem;
        this.onSelectUserItem = onSelectUserItem;
        this.selected = selected;

        userItemViewModel.BindEntityToView(userItem);
        itemViewModel.BindEntityToView(userItem.Item);

        UpdateSelection();
    }

    private void UpdateSelection()
    {
        // Both overlays are cleared first, so at most one is shown. An unusable item shows only
        // the disabled overlay, even when selected is true.
        GameKit.UIUtil.TrySetActive(selection, false);
        GameKit.UIUtil.TrySetActive(disabled, false);

        if (userItem.UsableInQuest)
        {
            if (selected)
            {
                GameKit.UIUtil.TrySetActive(selection, true);
            }
        }
        else
        {
            GameKit.UIUtil.TrySetActive(disabled, true);
        }
    }

    public void OnClickSelectButton()
    {
        // Taps on unusable items are ignored with no sound. The callback is called without a null
        // check, so Initialize must have been given one.
        if (userItem.UsableInQuest)
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);

            selected = !selected;
            onSelectUserItem(userItem, selected);

            UpdateSelection();
        }
    }
}
