// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Displays one ShootingGameShip through seven inspector-assigned labels. A bind call keeps the
/// ship and an optional asset dictionary in protected fields, copies each ship field into its
/// matching label, and ends with the overridable AfterBindEntityToView.
/// </summary>
public class ShootingGameShipViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected ShootingGameShip entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel Name;
	[SerializeField] protected UILabel Life;
	[SerializeField] protected UILabel DirectionTypeId;
	[SerializeField] protected UILabel PunishBomCount;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public ShootingGameShip Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, ShootingGameShip entity)
	{
		// Both fields are updated before any label so the closing hook works on the new ship.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(Life, entity.Life);
		UIUtil.TrySetText(DirectionTypeId, entity.DirectionTypeId);
		UIUtil.TrySetText(PunishBomCount, entity.PunishBomCount);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// Last step of the bind, after every label holds the new values.
		AfterBindEntityToView();
	}

	public void BindEntityToView(ShootingGameShip entity)
	{
		// Passing null leaves assetDictionary null after this call.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
