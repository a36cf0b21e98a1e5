// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Renders a ShootingGameItem into seven labels assigned in the Unity inspector. Binding stores the
/// item and optional asset dictionary, writes each field to its label, the voice asset key among
/// them as plain text, then calls AfterBindEntityToView for subclass work.
/// </summary>
public class ShootingGameItemViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected ShootingGameItem entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel Name;
	[SerializeField] protected UILabel TypeId;
	[SerializeField] protected UILabel Amount;
	[SerializeField] protected UILabel ReceiveVoiceAssetCodeKey;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public ShootingGameItem Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, ShootingGameItem entity)
	{
		// Stored first so AfterBindEntityToView and Entity reflect the item just passed in.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(TypeId, entity.TypeId);
		UIUtil.TrySetText(Amount, entity.Amount);
		UIUtil.TrySetText(ReceiveVoiceAssetCodeKey, entity.ReceiveVoiceAssetCodeKey);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Called after all seven labels are written; the base version does nothing.
		AfterBindEntityToView();
	}

	public void BindEntityToView(ShootingGameItem entity)
	{
		// A null dictionary here replaces any one from an earlier bind.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
