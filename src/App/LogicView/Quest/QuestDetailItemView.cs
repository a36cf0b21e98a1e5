/*
 * Shows the items chosen for a quest in a fixed set of slots. Initialize stores the owned items
 * and clears the selection. The select button opens QuestDetailItemDialogView as a modal, and that
 * dialog's close delegate rebuilds SelectedItemIds from its selection and refreshes the slots.
 */
using System.Collections.Generic;

using UnityEngine;

public class QuestDetailItemView : MonoBehaviour
{
    [SerializeField]
    private List<ItemViewModel> itemViewModels;

    private List<UserItem> userItems;

    public List<int> SelectedItemIds { get; private set; }

    public void Initialize(List<UserItem> userItems)
    {
        this.userItems = userItems;
        SelectedItemIds = new List<int>();
        UpdateView();
    }

    private void UpdateView()
    {
        // アイテムを更新
        int index = 0;
        foreach (ItemViewModel itemViewModel in itemViewModels)
        {
            GameKit.UIUtil.TrySetActive(itemViewModel, false);

            // Slot i is shown only when an i-th selected id exists. Selections beyond the number
            // of slots are not displayed.
            if (ListUtil.IsIndexInside(SelectedItemIds, index))
            {
                GameKit.UIUtil.TrySetActive(itemViewModel, true);
                // The ids come from a dialog built from this same userItems list, so a match is
                // expected. Find returns the first item with that id.
                UserItem userItem = userItems.Find(_userItem => _userItem.ItemId == SelectedItemIds[index]);
                itemViewModel.BindEntityToView(userItem.Item);
            }

            index++;
        }
    }

    public void OnClickSelectItemButton()
    {
        // クエスト詳細でクエストに持ち込むアイテムを選択する
        QuestDetailItemDialogView view = this.ParentController().PresentModalView<QuestDetailItemDialogView>(QuestDetailItemDialogView.Prefab, LayerDefine.LayerDepth.ModalLayerL1, true, true);
        view.Initialize(userItems, SelectedItemIds);

        view.AddOnCloseDelegate(delegate
        {
            // A new list replaces the old one, in the dialog's selection order, so deselected
            // items drop out.
            SelectedItemIds = new List<int>();
            foreach (UserItem userItem in view.SelectedUserItems)
            {
                SelectedItemIds.Add(userItem.ItemId);
            }

            UpdateView();
        });
    }
}
