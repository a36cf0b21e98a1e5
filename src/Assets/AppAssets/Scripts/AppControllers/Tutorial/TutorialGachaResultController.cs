/*
 * Shows the card drawn in the tutorial gacha. The drawn cards and their assets arrive through the
 * controller parameter. The background is loaded from a preloaded asset before the transition
 * completes. onAppear shows the first card and the buttons for the gacha kind: retry and decide
 * for the SR gacha, next otherwise. Decide reports the choice to the server, marks the gacha
 * tutorial finished if needed, and moves to MyPage.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

using Type = System.Type;

/// <summary>
/// チュートリアルガチャ結果画面.
/// </summary>
public class TutorialGachaResultController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string IsSrGacha = "IsSrGacha"; // type of bool
		public static readonly string UserCards = "UserCards"; // type of List<UserCard>
		public static readonly string Assets = "Assets"; // type of Dictionary<string, Asset>
	}

	[SerializeField] CardViewModel singleCardViewModel;
	[SerializeField] UIButton      nextBotton;
	[SerializeField] UIButton      retryButton;
	[SerializeField] UIButton      decideButton;

	private bool                       isSrGacha = false;
	private List<UserCard>              userCards;
	private Dictionary<string, Asset> assetDictionary;

	public static string   PrefabDirPath { get { return "Prefabs/Tutorial"; } }

	public static string   PrefabName { get { return typeof(TutorialGachaResultController).Name; } }

	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
	{
		if (controllerParameter != null)
		{
			this.isSrGacha       = controllerParameter.GetValue<bool>(ParameterKey.IsSrGacha);
			this.userCards        = controllerParameter.GetValue<List<UserCard>>(ParameterKey.UserCards);
			this.assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.Assets);
		}

		// completion waits for the background texture, so the screen does not appear before its
		// background is set.
		Service<PreloadAssetService>.SharedInstance.GetAsset(
			PreloadAssetCodes.Background18,
			_asset =>
			{
				SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
				completion(ControllerTransitionStatus.Completed);
			});
	}

	public override void onAppear()
	{
		ClearTransitionHistory();

		SetUpSingleCardView();

		// Gacha2_2 is handled only after the Quest checkpoint and before Gacha2. It is passed
		// first, and it plays in the pass callback.
		if (TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Quest) &&
		    !TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Gacha2))
		{
			TutorialConductor.PassTutorial(TutorialConductor.TutorialType.Gacha2_2, () =>
			{
				TutorialConductor.PlayTutorial(TutorialConductor.TutorialType.Gacha2_2);
			});
		}

		// All three buttons are hidden first, so only the set for this gacha kind ends up visible.
		UIUtil.TrySetActive(nextBotton, false);
		UIUtil.TrySetActive(retryButton, false);
		UIUtil.TrySetActive(decideButton, false);

		if (this.isSrGacha)
		{
			UIUtil.TrySetActive(this.retryButton, true);
			UIUtil.TrySetActive(this.decideButton, true);
		}
		else
		{
			UIUtil.TrySetActive(this.nextBotton, true);
		}
	}

	private void SetUpSingleCardView()
	{
		// Only the first card is displayed. userCards must hold at least one entry; it stays null
		// if no parameter was given.
		UserCard userCard = this.userCards[0];

		this.singleCardViewModel.AssetDictionary = this.assetDictionary;
		this.singleCardViewModel.UserCard        = userCard;
	}

	#region events

	public void OnClickNext()
	{
		AppApplication.SwitchController<MyPageController>();
	}

	/// <summary>
	/// On confirmation, the tutorial gacha restarts through GachaExecuteController, passing this
	/// controller's type name as the reference.
	/// </summary>
	public void OnClickRetry()
	{
		ShowDialogView(AppLocalization.Dictionary.GachaRetryOneAlert,
		               null,
		               () =>
		               {
		               	AppApplication.SwitchController<GachaExecuteController>(new ControllerParameter()
		               	{
		               		{GachaExecuteController.ParameterKey.ExecutionType, GachaExecuteController.ExecutionType.Tutorial},
		               		{GachaExecuteController.ParameterKey.ReferenceControllerName, GetType().Name}
		               	}, true);
		               },
		               null, true, true, false);
	}

	public void OnClickDecide()
	{
		var request = new TutorialGachaDecideRequest();
		CommunicateServer(request,
		                  _response =>
		                  {
		                  	// GachaFinish is passed only when the Gacha checkpoint is not yet
		                  	// recorded. The switch to MyPage happens either way.
		                  	if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Gacha))
		                  	{
		                  		TutorialConductor.PassTutorial(TutorialConductor.TutorialType.GachaFinish);
		                  	}
		                  	AppApplication.SwitchController<MyPageController>();
		                  });
	}

	#endregion
}
