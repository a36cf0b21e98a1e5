using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of unit.
/// </summary>
/// \ingroup Base_ViewModel
public class UnitViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected Unit entity;

	/// id
	[SerializeField]
	protected UILabel Id;

	/// name
	[SerializeField]
	protected UILabel Name;

	/// kana_name
	[SerializeField]
	protected UILabel KanaName;

	/// leader_character_id
	[SerializeField]
	protected UILabel LeaderCharacterId;

	/// description
	[SerializeField]
	protected UILabel Description;

	/// created_at
	[SerializeField]
	protected UILabel CreatedAt;

	/// updated_at
	[SerializeField]
	protected UILabel UpdatedAt;

	/// catch_phrase
	[SerializeField]
	protected UILabel CatchPhrase;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public Unit Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Unit entity)
	{
		// Both fields are stored before any label is set, so an override of AfterBindEntityToView
		// can read entity and assetDictionary. The entity must not be null, because its members
		// are read directly below.
		this.assetDictionary = assetDictionary;
		this.entity = entity;
		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(KanaName, entity.KanaName);
		UIUtil.TrySetText(LeaderCharacterId, entity.LeaderCharacterId);
		UIUtil.TrySetText(Description, entity.Description);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);
		UIUtil.TrySetText(CatchPhrase, entity.CatchPhrase);
		// Runs only after every label above has been filled, so a subclass may read or overwrite
		// those labels.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Unit entity)
	{
		// Binds with a null asset dictionary. This replaces any dictionary kept from an earlier
		// bind, so overrides that load assets must allow for null.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
