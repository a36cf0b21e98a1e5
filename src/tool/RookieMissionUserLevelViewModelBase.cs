// ReSharper disable InconsistentNaming
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Displays one RookieMissionUserLevel through ten inspector-assigned labels. A bind call records
/// the entity and an optional asset dictionary in protected fields, copies each entity field to the
/// matching label, and finishes by calling the overridable AfterBindEntityToView, so a subclass can
/// add work that needs the bound data.
/// </summary>
public class RookieMissionUserLevelViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected RookieMissionUserLevel entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel Name;
	[SerializeField] protected UILabel Description;
	[SerializeField] protected UILabel Type;
	[SerializeField] protected UILabel Threshold;
	[SerializeField] protected UILabel ContentTypeId;
	[SerializeField] protected UILabel ContentId;
	[SerializeField] protected UILabel ContentsCount;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public RookieMissionUserLevel Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, RookieMissionUserLevel entity)
	{
		// Assigned before the labels are filled so the closing hook can use both values.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(Description, entity.Description);
		UIUtil.TrySetText(Type, entity.Type);
		UIUtil.TrySetText(Threshold, entity.Threshold);
		UIUtil.TrySetText(ContentTypeId, entity.ContentTypeId);
		UIUtil.TrySetText(ContentId, entity.ContentId);
		UIUtil.TrySetText(ContentsCount, entity.ContentsCount);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Last step of every bind; with no override it does nothing.
		AfterBindEntityToView();
	}

	public void BindEntityToView(RookieMissionUserLevel entity)
	{
		// Reuses the full overload with a null dictionary, which replaces any dictionary bound
		// earlier.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
