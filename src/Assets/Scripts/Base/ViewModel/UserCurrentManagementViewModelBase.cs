using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of userCurrentManagement.
/// </summary>
/// \ingroup Base_ViewModel
public class UserCurrentManagementViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected UserCurrentManagement entity;

	/// user_id
	[SerializeField]
	protected UILabel UserId;

	/// management_id
	[SerializeField]
	protected UILabel ManagementId;

	/// activity_id
	[SerializeField]
	protected UILabel ActivityId;

	/// card_id
	[SerializeField]
	protected UILabel CardId;

	/// began_at
	[SerializeField]
	protected UILabel BeganAt;

	/// ended_at
	[SerializeField]
	protected UILabel EndedAt;

	/// updated_at
	[SerializeField]
	protected UILabel UpdatedAt;

	/// created_at
	[SerializeField]
	protected UILabel CreatedAt;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public UserCurrentManagement Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UserCurrentManagement entity)
	{
		this.assetDictionary = assetDictionary;
		// Both fields are replaced on each bind, and the entity is dereferenced for every label,
		// so it must be non-null.
		this.entity = entity;
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(ManagementId, entity.ManagementId);
		UIUtil.TrySetText(ActivityId, entity.ActivityId);
		UIUtil.TrySetText(CardId, entity.CardId);
		UIUtil.TrySetText(BeganAt, entity.BeganAt);
		UIUtil.TrySetText(EndedAt, entity.EndedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		// Called only once all eight labels hold this entity's values, so subclasses can adjust
		// BeganAt or EndedAt text afterwards.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(UserCurrentManagement entity)
	{
		// Forwards with a null dictionary, discarding any dictionary from an earlier two-argument
		// bind.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
