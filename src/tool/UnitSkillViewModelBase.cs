// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Displays one UnitSkill through eight labels assigned in the Unity inspector. A bind call keeps
/// the skill and an optional asset dictionary in protected fields, writes each skill field, the
/// start and end times among them, into its matching label, and then calls the overridable
/// AfterBindEntityToView.
/// </summary>
public class UnitSkillViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected UnitSkill entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel Name;
	[SerializeField] protected UILabel Description;
	[SerializeField] protected UILabel TypeId;
	[SerializeField] protected UILabel BeganAt;
	[SerializeField] protected UILabel EndedAt;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public UnitSkill Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UnitSkill entity)
	{
		// Assigned before any label so the closing hook sees the current skill and dictionary.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(Description, entity.Description);
		UIUtil.TrySetText(TypeId, entity.TypeId);
		UIUtil.TrySetText(BeganAt, entity.BeganAt);
		UIUtil.TrySetText(EndedAt, entity.EndedAt);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Runs after all eight labels are set; an override may replace their text.
		AfterBindEntityToView();
	}

	public void BindEntityToView(UnitSkill entity)
	{
		// Forwards null, which replaces any dictionary from an earlier bind.
		BindEntityToView(null, entity);
	}

	// abstractメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
