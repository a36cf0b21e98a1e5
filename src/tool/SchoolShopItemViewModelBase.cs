// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Shows one SchoolShopItem in seven inspector-wired labels. BindEntityToView stores the item and
/// an optional asset dictionary, copies each item field, Price included, into the label of the same
/// name, and then calls the overridable AfterBindEntityToView.
/// </summary>
public class SchoolShopItemViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected SchoolShopItem entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel ContentTypeId;
	[SerializeField] protected UILabel ContentId;
	[SerializeField] protected UILabel ContentsCount;
	[SerializeField] protected UILabel Price;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public SchoolShopItem Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, SchoolShopItem entity)
	{
		// Set before the labels are written so the hook sees the current item and dictionary.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(ContentTypeId, entity.ContentTypeId);
		UIUtil.TrySetText(ContentId, entity.ContentId);
		UIUtil.TrySetText(ContentsCount, entity.ContentsCount);
		UIUtil.TrySetText(Price, entity.Price);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Empty here; an override runs after every label holds the new values.
		AfterBindEntityToView();
	}

	public void BindEntityToView(SchoolShopItem entity)
	{
		// Forwards null, so assetDictionary is null after this bind.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
