// ReSharper disable InconsistentNaming
using UnityEngine;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Shows a ShootingGameStage in seven labels wired in the Unity inspector. The two-argument
/// BindEntityToView stores the stage and asset dictionary, writes the name, ids and timestamps into
/// their labels, and calls the empty virtual AfterBindEntityToView; the one-argument form forwards
/// with no dictionary.
/// </summary>
public class ShootingGameStageViewModelBase : MonoBehaviour
{
	// variables
	protected Dictionary<string, Asset> assetDictionary;
	protected ShootingGameStage entity;

	// UI objects
	[SerializeField] protected UILabel Id;
	[SerializeField] protected UILabel Name;
	[SerializeField] protected UILabel GameId;
	[SerializeField] protected UILabel BeforeStoryId;
	[SerializeField] protected UILabel AfterStoryId;
	[SerializeField] protected UILabel CreatedAt;
	[SerializeField] protected UILabel UpdatedAt;

	// propertys
	public ShootingGameStage Entity { get { return entity; } }

	// methods
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, ShootingGameStage entity)
	{
		// Assigned before the labels are filled so the hook sees this stage, not the previous one.
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		UIUtil.TrySetText(GameId, entity.GameId);
		UIUtil.TrySetText(BeforeStoryId, entity.BeforeStoryId);
		UIUtil.TrySetText(AfterStoryId, entity.AfterStoryId);
		UIUtil.TrySetText(CreatedAt, entity.CreatedAt);
		UIUtil.TrySetText(UpdatedAt, entity.UpdatedAt);

		// An override runs after all seven labels are written and may replace their text.
		AfterBindEntityToView();
	}

	public void BindEntityToView(ShootingGameStage entity)
	{
		// Overwrites any dictionary kept from an earlier bind with null.
		BindEntityToView(null, entity);
	}

	// abst,virtualメソッドを要求してくるなら継承クラスに書いてほしいので定義しない
	// ここから下はカスタム可能。リファレンス取ったり

	// もしダウンロードが必要な場合はここに移行処理を書くといいよ
	protected virtual void AfterBindEntityToView()
	{
	}
}
