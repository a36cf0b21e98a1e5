using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of userCharacterRoom.
/// </summary>
/// \ingroup Base_ViewModel
public class UserCharacterRoomViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected UserCharacterRoom entity;

	/// user_id
	[SerializeField]
	protected UILabel UserId;

	/// character_id
	[SerializeField]
	protected UILabel CharacterId;

	/// costume_id
	[SerializeField]
	protected UILabel CostumeId;

	/// background_id
	[SerializeField]
	protected UILabel BackgroundId;

	/// background_time_type_id
	[SerializeField]
	protected UILabel BackgroundTimeTypeId;

	/// bgm_id
	[SerializeField]
	protected UILabel BgmId;

	/// second_character_id
	[SerializeField]
	protected UILabel SecondCharacterId;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public UserCharacterRoom Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UserCharacterRoom entity)
	{
		this.assetDictionary = assetDictionary;
		// The entity is stored before the seven labels are filled. Its properties are read
		// directly, so it must not be null.
		this.entity = entity;
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(CharacterId, entity.CharacterId);
		UIUtil.TrySetText(CostumeId, entity.CostumeId);
		UIUtil.TrySetText(BackgroundId, entity.BackgroundId);
		UIUtil.TrySetText(BackgroundTimeTypeId, entity.BackgroundTimeTypeId);
		UIUtil.TrySetText(BgmId, entity.BgmId);
		UIUtil.TrySetText(SecondCharacterId, entity.SecondCharacterId);
		// Runs after every label is set, so overrides may replace any of these texts.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(UserCharacterRoom entity)
	{
		// Binds without assets. Any previously stored dictionary is overwritten with null, so
		// overrides must tolerate a missing dictionary.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
