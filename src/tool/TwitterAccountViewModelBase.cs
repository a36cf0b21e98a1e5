// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Shows one TwitterAccount in six inspector-wired labels, its own id, user id, Twitter id, screen
/// name and timestamps. BindEntityToView stores the account and optional asset dictionary, fills
/// each label, then calls the overridable AfterBindEntityToView.
/// </summary>
public class TwitterAccountViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected TwitterAccount entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel UserId;
	[SerializeField] protected UILabel TwitterId;
	[SerializeField] protected UILabel TwitterScreenName;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public TwitterAccount Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, TwitterAccount entity)
	{
		// Stored before the labels so the hook works on the account just passed in.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(UserId, entity.UserId);
		UIUtil.TrySetText(TwitterId, entity.TwitterId);
		UIUtil.TrySetText(TwitterScreenName, entity.TwitterScreenName);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Last step of every bind; does nothing in this class.
		AfterBindEntityToView();
	}

	public void BindEntityToView(TwitterAccount entity)
	{
		// Passing null leaves assetDictionary null after this call.
		BindEntityToView(null, entity);
	}

	// abstract,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
