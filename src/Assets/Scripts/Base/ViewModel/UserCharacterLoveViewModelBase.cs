using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of userCharacterLove.
/// </summary>
/// \ingroup Base_ViewModel
public class UserCharacterLoveViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected UserCharacterLove entity;

	/// user_id
	[SerializeField]
	protected UILabel UserId;

	/// character_id
	[SerializeField]
	protected UILabel CharacterId;

	/// rank
	[SerializeField]
	protected UILabel Rank;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public UserCharacterLove Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UserCharacterLove entity)
	{
		// Fields are assigned first so the Entity getter and the hook reflect this call. The
		// entity must be non-null.
		this.assetDictionary = assetDictionary;
		this.entity = entity;
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(CharacterId, entity.CharacterId);
		UIUtil.TrySetText(Rank, entity.Rank);
		// Called after UserId, CharacterId and Rank are set.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(UserCharacterLove entity)
	{
		// Leaves assetDictionary null for the hook and for any later use.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
