// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Shows one Still record in seven inspector-wired labels, its ids, number and message.
/// BindEntityToView keeps the record and an optional asset dictionary, writes each field into the
/// label of the same name, then calls the overridable AfterBindEntityToView.
/// </summary>
public class StillViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected Still entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel ChapterId;
	[SerializeField] protected UILabel StoryId;
	[SerializeField] protected UILabel CharacterId;
	[SerializeField] protected UILabel CardId;
	[SerializeField] protected UILabel Num;
	[SerializeField] protected UILabel Message;

	// propertys
	public Still Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Still entity)
	{
		// Stored first so the hook and the Entity property see the record being bound.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(ChapterId, entity.ChapterId);
		UIUtil.TrySetText(StoryId, entity.StoryId);
		UIUtil.TrySetText(CharacterId, entity.CharacterId);
		UIUtil.TrySetText(CardId, entity.CardId);
		UIUtil.TrySetText(Num, entity.Num);
		UIUtil.TrySetText(Message, entity.Message);

		// Runs after every label is set; empty in this class.
		AfterBindEntityToView();
	}

	public void BindEntityToView(Still entity)
	{
		// The dictionary becomes null here, replacing any earlier one.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
