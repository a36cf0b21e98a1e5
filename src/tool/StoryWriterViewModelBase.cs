// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Shows one StoryWriter in six labels wired in the Unity inspector. BindEntityToView stores the
/// writer and an optional asset dictionary, writes each field into the label of the same name, then
/// calls the overridable AfterBindEntityToView.
/// </summary>
public class StoryWriterViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected StoryWriter entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel Name;
	[SerializeField] protected UILabel Introduction;
	[SerializeField] protected UILabel OrderNum;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public StoryWriter Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, StoryWriter entity)
	{
		// Set before the labels so the hook sees this writer and dictionary.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(Introduction, entity.Introduction);
		UIUtil.TrySetText(OrderNum, entity.OrderNum);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Empty here; an override runs once all six labels hold the new values.
		AfterBindEntityToView();
	}

	public void BindEntityToView(StoryWriter entity)
	{
		// Forwards null, so assetDictionary is null after this bind.
		BindEntityToView(null, entity);
	}

	// abstract,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
