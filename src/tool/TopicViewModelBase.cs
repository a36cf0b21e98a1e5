// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Renders one Topic into eight labels assigned in the Unity inspector. Binding stores the topic
/// and an optional asset dictionary, copies each field, such as the sequence number and post count,
/// into its label, then calls AfterBindEntityToView, which is empty here and can be overridden.
/// </summary>
public class TopicViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected Topic entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel TitleId;
	[SerializeField] protected UILabel SeqNum;
	[SerializeField] protected UILabel TypeId;
	[SerializeField] protected UILabel CharacterId;
	[SerializeField] protected UILabel PostsCount;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public Topic Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Topic entity)
	{
		// Both fields are updated first so the closing hook and Entity reflect this topic.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(TitleId, entity.TitleId);
		UIUtil.TrySetText(SeqNum, entity.SeqNum);
		UIUtil.TrySetText(TypeId, entity.TypeId);
		UIUtil.TrySetText(CharacterId, entity.CharacterId);
		UIUtil.TrySetText(PostsCount, entity.PostsCount);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Called after all eight labels are written, so an override's text replaces the bound
		// value.
		AfterBindEntityToView();
	}

	public void BindEntityToView(Topic entity)
	{
		// A null dictionary here replaces any one from an earlier bind.
		BindEntityToView(null, entity);
	}

	// abstract,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
