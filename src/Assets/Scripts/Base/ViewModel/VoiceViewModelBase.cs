using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of voice.
/// </summary>
/// \ingroup Base_ViewModel
public class VoiceViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected Voice entity;

	/// id
	[SerializeField]
	protected UILabel Id;

	/// name
	[SerializeField]
	protected UILabel Name;

	/// asset_code
	[SerializeField]
	protected UILabel AssetCode;

	/// character_id
	[SerializeField]
	protected UILabel CharacterId;

	/// comment
	[SerializeField]
	protected UILabel Comment;

	/// motion
	[SerializeField]
	protected UILabel Motion;

	/// order_num
	[SerializeField]
	protected UILabel OrderNum;

	/// unlock_condition_hash
	[SerializeField]
	protected UILabel UnlockConditionHash;

	/// created_at
	[SerializeField]
	protected UILabel CreatedAt;

	/// updated_at
	[SerializeField]
	protected UILabel UpdatedAt;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public Voice Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Voice entity)
	{
		this.assetDictionary = assetDictionary;
		// Both fields are assigned before any label is written, so overrides in the hook see this
		// entity and dictionary. A null entity throws on the first read.
		this.entity = entity;
		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(AssetCode, entity.AssetCode);
		UIUtil.TrySetText(CharacterId, entity.CharacterId);
		UIUtil.TrySetText(Comment, entity.Comment);
		UIUtil.TrySetText(Motion, entity.Motion);
		UIUtil.TrySetText(OrderNum, entity.OrderNum);
		// UnlockConditionHash is passed to TrySetText the same way as the plain text fields.
		UIUtil.TrySetText(UnlockConditionHash, entity.UnlockConditionHash);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
		// Called once all ten labels are set, so subclasses may override any of them.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Voice entity)
	{
		// Binds with no dictionary, replacing any stored one with null.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
