/*
 * Shows the item chosen for a management plan. OnClickSelectItemButton opens the quest item dialog
 * with the user's items; when the dialog closes, the selected ids replace SelectedItemIds and
 * UpdateView redraws. UpdateView shows only the first selected id's item, or the no-item message
 * while the selection is null or empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagementPlanItemView : MonoBehaviour {
	[SerializeField]
	ItemViewModel itemViewModel;
	[SerializeField]
	UISprite itemSprite;
	[SerializeField]
	UILabel itemMessage;

	List<UserItem> userItems;

	/// <summary>
	/// This is null until the dialog has been closed once; Initialize does not reset it.
	/// </summary>
	public List<int> SelectedItemIds { get; private set; }

	public void Initialize (List<UserItem> userItems)
	{
		this.userItems = userItems;
		UpdateView ();
	}

    private void UpdateView ()
	{
		GameKit.UIUtil.TrySetActive (itemSprite, false);
		if (false == ListUtil.IsNullOrEmpty (SelectedItemIds)) {
			// Looks up the first selected id among the items passed to Initialize.
			UserItem userItem = userItems.Find ((UserItem _userItem) => {
				return _userItem.ItemId == SelectedItemIds [0];
			});
			this.itemViewModel.BindEntityToView (userItem.Item);
			GameKit.UIUtil.TrySetText (itemMessage, userItem.Item.Description);
			GameKit.UIUtil.TrySetActive (itemSprite, true);
		} else {
			GameKit.UIUtil.TrySetText (itemMessage, AppLocalization.Dictionary.QuestDetailItemViewNoItemMesssage);
		}
	}

    /** ボタンのタップ - アイテム選択 **/
	public void OnClickSelectItemButton ()
	{
		QuestDetailItemDialogView view = this.ParentController ().PresentModalView<QuestDetailItemDialogView> (
			QuestDetailItemDialogView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		view.Initialize (userItems, SelectedItemIds, AppLocalization.Dictionary.ManagementItemDialogViewTitle, AppLocalization.Dictionary.ManagementItemDialogViewNoItemMessage, AppLocalization.Dictionary.ManagementItemDialogViewNoticeMessage);
		// ダイアログが閉じれば、選択されたアイテムを取る
		view.AddOnCloseDelegate((UILayerView _layer) => {
			// A new list replaces the old one, so an empty selection in the dialog clears the
			// choice.
			SelectedItemIds = new List<int>();
			foreach (UserItem _userItem in view.SelectedUserItems) {
				SelectedItemIds.Add (_userItem.ItemId);
			}
			UpdateView ();
		});
	}
}
