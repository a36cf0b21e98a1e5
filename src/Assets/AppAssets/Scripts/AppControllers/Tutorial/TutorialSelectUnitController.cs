/*
 * Runs the tutorial step where the player enters a nickname and then picks a starting unit.
 * onWillAppear fetches the selectable units and then the background before completing. onAppear
 * chains several steps in order: the name-input tutorial, the name dialog, a producer tutorial, a
 * producer popup and a second producer tutorial. Only then is the unit list built. Tapping a unit
 * asks for confirmation, plays the gacha tutorial and switches to GachaExecuteController in
 * tutorial mode with the chosen unit.
 */
using System;
using System.Collections.Generic;

using GameKit;
using UnityEngine;

using Type = System.Type;

/// <summary>
/// チュートリアルユニット選択画面.
/// </summary>
public class TutorialSelectUnitController : AppPrefabController
{
	[SerializeField] GKUIScrollView scrollView;
	[SerializeField] UILabel        headerLabel;

	private List<Unit> units;
	private Dictionary<string, Asset> assetDictionary;

	public static string PrefabDirPath { get { return "Prefabs/Tutorial"; } }

	public static string PrefabName { get { return typeof(TutorialSelectUnitController).Name; } }

	protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
	{
		// The chain holds a single step here. completion is reached only after both the units
		// response and the background asset have arrived.
		var actionChain = ActionChainManager.Create(this.gameObject);

		actionChain.Add(() =>
		{
			CommunicateServerOnWillAppear(new TutorialSelectUnitsRequest(),
			_response =>
			{
				this.units        = (_response as TutorialSelectUnitsResponse).Units;
				this.assetDictionary = _response.AssetDictionary;

				Service<PreloadAssetService>.SharedInstance.GetAsset(
					PreloadAssetCodes.Background18,
					_asset =>
					{
						SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
						completion(ControllerTransitionStatus.Completed);
					});
			}, completion);
		});

		actionChain.Execute();
	}

	public override void onAppear()
	{
		ClearTransitionHistory();

		this.headerLabel.SetText(AppLocalization.Dictionary.InputNickname);

		// Each step calls _completion to start the next one. The steps therefore run strictly in
		// order, and the list does not appear until Producer2 finishes.
		var actionChain = ActionChainManager.Create(this.gameObject);

		actionChain.Add(_completion =>
		{
			TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.InputName, () =>
			{
				_completion();
			});
		});

		actionChain.Add(_completion =>
		{
			var view = this.PresentModalView<TutorialInputNameView>(TutorialInputNameView.Prefab);
			view.Initialize(_view =>
			{
				view.Close();
				_completion();
			});
		});

		actionChain.Add(_completion =>
		{
			TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.Producer1, () =>
			{
				_completion();
			});
		});

		actionChain.Add(_completion =>
		{
			TutorialConductor.ViewPopup(this, TutorialPopupTaskHolder.TaskType.Producer, () =>
			{
				_completion();
			});
		});

		actionChain.Add(_completion =>
		{
			TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.Producer2, () =>
			{
				// The header switches from the nickname prompt to the unit prompt at the same
				// moment the list is built.
				this.headerLabel.SetText(AppLocalization.Dictionary.SelectUnit);
				this.SetupScrollView();
				_completion();
			});
		});

		actionChain.Execute();
	}

	private void SetupScrollView()
	{
		List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
		foreach (Unit unit in this.units)
		{
			scrollViewItems.Add(CreateScrollViewItem(unit));
		}
		this.scrollView.Initialize(scrollViewItems);
	}

	private ScrollViewItem CreateScrollViewItem(Unit unit)
	{
		// Items are instantiated from the scroll view's own prefab. That prefab must carry both
		// UnitViewModel and ButtonScrollViewItem.
		GameObject     scrollViewItemPrefab = this.scrollView.ScrollViewItemPrefab;
		GameObject     gameObject           = GameObjectUtil.CreateGameObject(scrollViewItemPrefab, this.gameObject);
		UnitViewModel unitViewModel        = ComponentUtil.GetComponent<UnitViewModel>(gameObject);
		unitViewModel.BindEntityToView(this.assetDictionary, unit);
		unitViewModel.LoadLazyTexture();

		ButtonScrollViewItem buttonScrollViewItem = gameObject.GetComponent<ButtonScrollViewItem>();
		buttonScrollViewItem.onClick = (_scrollViewItem) =>
		{
			// The unit's name fills the localized confirmation format.
			string message = string.Format(AppLocalization.Dictionary.UnitConfirmMessage, unit.Name);
			this.ShowDialogView(message, null, () =>
			{
				TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.Gacha, () =>
				{
					// The selected unit is read back from the tapped item's view model.
					Unit selectUnit = ComponentUtil.GetComponent<UnitViewModel>(_scrollViewItem.gameObject).Entity as Unit;
					AppApplication.SwitchController<GachaExecuteController>(new ControllerParameter()
					{
						{GachaExecuteController.ParameterKey.ExecutionType, GachaExecuteController.ExecutionType.Tutorial},
						{GachaExecuteController.ParameterKey.Unit, selectUnit},
						{GachaExecuteController.ParameterKey.ReferenceControllerName, this.GetType().Name}
					}, true);
				});
			}, null, false, true, false);
		}
		;

		return buttonScrollViewItem;
	}
}
