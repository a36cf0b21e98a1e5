/*
 * Main map hub from which the player reaches every major screen. onWillAppear loads a preloaded
 * background texture and completes the transition only after it is set. onAppear clears the
 * transition history, may hide the board, shows a gacha tap guide during the tutorial and applies
 * the safe-area layout. Each OnClick handler switches to one controller, in most cases with a
 * parameter carrying a return action.
 */
using System;
using GameKit;
using UnityEngine;

public class MapController : AppPrefabController
{
	[SerializeField] UIButton gachaButton;
	[SerializeField] UISprite board;
	[SerializeField] SafeAreaLayoutCoordinator safeAreaLayoutCoordinator;

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Map";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "MapController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override bool IsFullScreen
	{
		get
		{
			return true;
		}
	}

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		PreloadAssetService.SharedInstance.GetAsset(PreloadAssetCodes.Background32, delegate(Asset _asset)
		{
			// completion is invoked inside the asset callback, so the screen appears only after
			// the background is set.
			SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
			completion.Invoke(ControllerTransitionStatus.Completed);
		});
	}

	public override void onAppear()
	{
		// Cleared on arrival, so earlier screens are not kept in the back history once the map is
		// shown.
		ClearTransitionHistory();

		// When AppApplication.InReview is true, the board sprite is hidden.
		if (AppApplication.InReview)
		{
			UIUtil.TrySetActive(board, false);
		}

		// Until the Gacha2 checkpoint is passed, a tap guide is placed on the gacha button and
		// tapping it runs OnClickGacha.
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Gacha2))
		{
			TutorialConductor.ViewTapGuide<UIButton>(gachaButton, delegate(TutorialTapGuideView _view)
			{
				OnClickGacha();
			});
		}

		// Run last, after the other layout changes in onAppear.
		safeAreaLayoutCoordinator.Coordinate();
	}

	public void OnClickBoards()
	{
		var param = CreateControllerParameterAddedReturnAction();
		// Topics are opened filtered to the General type.
		param.Add(TopicListController.ParameterKey.TopicType, Topic.TopicType.General);
		AppApplication.SwitchController<TopicListController>(param);
	}

	public void OnClickSettings()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<SettingsController>(param);
	}

	public void OnClickDrefes()
	{
		// Unlike the other handlers, the parameter is built by the parent controller instead of
		// this map.
		var param = this.ParentController().CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<DrefesLeagueTopController>(param);
	}

	public void OnClickCircle()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<TeamMenuController>(param);
	}

	public void OnClickShop()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<ShopSelectController>(param);
	}

	public void OnClickUnit()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<UnitCategoryListController>(param);
	}

	public void OnClickLive()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<LiveListController>(param);
	}

	public void OnClickRevivalEvent()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<RevivalEventListController>(param);
	}

	public void OnClickLocker()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<ItemListController>(param);
	}

	public void OnClickGacha()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<GachaListController>(param);
	}

	public void OnClickCharacter()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<CharacterListController>(param);
	}

	public void OnClickSchoolGate()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<CharacterListOtherSchoolController>(param);
	}
	
	public void OnClickStory()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<StoryTopController>(param);
	}

	public void OnClickCard()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<CardMenuController>(param);
	}

	public void OnClickMyPage()
	{
		// Switched without a parameter, so no return action is attached.
		AppApplication.SwitchController<MyPageController>();
	}
}
