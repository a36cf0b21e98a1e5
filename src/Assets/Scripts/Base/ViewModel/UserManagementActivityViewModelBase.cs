using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of userManagementActivity.
/// </summary>
/// \ingroup Base_ViewModel
public class UserManagementActivityViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected UserManagementActivity entity;

	/// user_id
	[SerializeField]
	protected UILabel UserId;

	/// activity_id
	[SerializeField]
	protected UILabel ActivityId;

	/// updated_at
	[SerializeField]
	protected UILabel UpdatedAt;

	/// created_at
	[SerializeField]
	protected UILabel CreatedAt;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public UserManagementActivity Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UserManagementActivity entity)
	{
		this.assetDictionary = assetDictionary;
		// The entity is stored first, and the reads below require it to be non-null.
		this.entity = entity;
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(ActivityId, entity.ActivityId);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		// The hook follows the four label writes, so subclasses can rely on or replace them.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(UserManagementActivity entity)
	{
		// Passes null, replacing any stored asset dictionary.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
