/*
 * Fills one row of the item scroll list by binding the user's item record and its item definition
 * to their two view models.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ItemScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private UserItemViewModel userItemViewModel;
	[SerializeField]
	private ItemViewModel itemViewModel;

	public void Initialize(UserItem userItem, Dictionary<string, Asset> assetDictionary)
	{
		this.userItemViewModel.BindEntityToView(userItem);
		this.itemViewModel.BindEntityToView(userItem.Item);
    }
}
