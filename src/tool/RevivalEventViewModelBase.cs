// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Shows one RevivalEvent in six labels wired in the Unity inspector. BindEntityToView stores the
/// record and an optional asset dictionary, writes each record field into the label of the same
/// name, then calls the overridable AfterBindEntityToView.
/// </summary>
public class RevivalEventViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected RevivalEvent entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel EventId;
	[SerializeField] protected UILabel BeganAt;
	[SerializeField] protected UILabel EndedAt;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public RevivalEvent Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, RevivalEvent entity)
	{
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(EventId, entity.EventId);
		UIUtil.TrySetText(BeganAt, entity.BeganAt);
		UIUtil.TrySetText(EndedAt, entity.EndedAt);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Runs last, after both fields are stored and every label is written, so an override can
		// read Entity or replace a label's text.
		AfterBindEntityToView();
	}

	public void BindEntityToView(RevivalEvent entity)
	{
		// Forwarding null replaces any dictionary kept from an earlier bind.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
