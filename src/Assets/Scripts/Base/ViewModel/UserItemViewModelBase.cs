using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of userItem.
/// </summary>
/// \ingroup Base_ViewModel
public class UserItemViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected UserItem entity;

	/// user_id
	[SerializeField]
	protected UILabel UserId;

	/// item_id
	[SerializeField]
	protected UILabel ItemId;

	/// items_count
	[SerializeField]
	protected UILabel ItemsCount;

	/// updated_at
	[SerializeField]
	protected UILabel UpdatedAt;

	/// created_at
	[SerializeField]
	protected UILabel CreatedAt;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public UserItem Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UserItem entity)
	{
		this.assetDictionary = assetDictionary;
		// Both fields are assigned before the labels so the hook and Entity see this entity. A
		// null entity throws here.
		this.entity = entity;
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(ItemId, entity.ItemId);
		UIUtil.TrySetText(ItemsCount, entity.ItemsCount);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		// Runs after ItemsCount and the other labels are set, so an override may reformat them.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(UserItem entity)
	{
		// The asset dictionary becomes null with this overload.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
