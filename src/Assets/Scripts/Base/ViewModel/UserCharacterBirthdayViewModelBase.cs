using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of userCharacterBirthday.
/// </summary>
/// \ingroup Base_ViewModel
public class UserCharacterBirthdayViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected UserCharacterBirthday entity;

	/// user_id
	[SerializeField]
	protected UILabel UserId;

	/// character_birthday_id
	[SerializeField]
	protected UILabel CharacterBirthdayId;

	/// year
	[SerializeField]
	protected UILabel Year;

	/// updated_at
	[SerializeField]
	protected UILabel UpdatedAt;

	/// created_at
	[SerializeField]
	protected UILabel CreatedAt;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public UserCharacterBirthday Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UserCharacterBirthday entity)
	{
		// Entity and dictionary are replaced on every call. A null entity fails at the first
		// property read below.
		this.assetDictionary = assetDictionary;
		this.entity = entity;
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(CharacterBirthdayId, entity.CharacterBirthdayId);
		UIUtil.TrySetText(Year, entity.Year);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		// The hook runs after all five labels are set, so subclasses can rely on them or replace
		// their text.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(UserCharacterBirthday entity)
	{
		// Same binding as above, but assetDictionary becomes null even if a dictionary was stored
		// before.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
