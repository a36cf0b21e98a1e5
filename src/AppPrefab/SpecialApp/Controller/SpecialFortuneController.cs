/*
 * Runs a fortune draw for a collaboration event with a Live2D character. onWillAppear fetches the
 * fortune detail and fails the transition unless the animation asset is loaded. Otherwise it waits
 * for the character setup to finish before completing. OnClickDraw requests a result and merges
 * the new assets into the shared dictionary. It then plays the opening, previous result and result
 * animations in order behind a touch-blocking view, waits for a screen tap, and refreshes the
 * button and image card.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class SpecialFortuneController : AppPrefabController
{
	[SerializeField]
	private CollaboEventViewModel viewModel;

	[SerializeField]
	private UITexture todayStatus;
	[SerializeField]
	private Live2DCharacterHelper characterHelper;

	[SerializeField]
	private NavigationButton drawButton;

	[SerializeField]
	private CollaboEventFortuneAnimator fortuneAnimator;

	CollaboEventFortuneDetailResponse response;
	/// <summary>
	/// Starts as the detail response's dictionary and grows with each draw response's assets, so
	/// later lookups find both sets.
	/// </summary>
	private Dictionary<string, Asset> assetDictionary;

	/// <summary>
	/// drawable and imageAssetCode are copied from the response so a draw can update them locally
	/// without fetching again.
	/// </summary>
	bool drawable;
	string imageAssetCode;

	// get prefab
	public static string PrefabDirPath
	{
		get { return "Prefabs/Special"; }
	}

	public static string PrefabName
	{
		get { return "SpecialFortuneController"; }
	}

	protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

	// asset
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// The event id is read with CollaboEventTopController's key, so callers must store it
		// under that key.
		int collaboEventId = controllerParameter.GetValue<int>(CollaboEventTopController.ParameterKey.CollaboEventId);
		var request = new CollaboEventFortuneDetailRequest(collaboEventId);
		CommunicateServerOnWillAppear(request, (_response) => {
			response = _response as CollaboEventFortuneDetailResponse;
			assetDictionary = response.AssetDictionary;

			Asset animationAsset = null;
			// TryGetValue leaves animationAsset null when the code is missing, which leads to the
			// Failed branch.
			assetDictionary.TryGetValue(response.AnimationAssetCode, out animationAsset);
			if(animationAsset != null && animationAsset.IsLoaded == true) {
				drawable = response.Drawable;
				imageAssetCode = response.CurrentImageAssetCode;

				var mainAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
				// Completion is reported only from the character helper's callback, so the
				// character is ready before onAppear shows it.
				characterHelper.Initialize(response.Character, response.Costume, response.Voices, response.AssetDictionary, mainAsset, () => {
					completion(ControllerTransitionStatus.Completed);
				});
			} else {
				completion(ControllerTransitionStatus.Failed);
			}
		}, completion);
	}

	public override void onAppear()
	{
		viewModel.BindEntityToView(this.assetDictionary, response.CollaboEvent);

		UpdateView();
		characterHelper.Show();
		characterHelper.PlayVoice(response.CurrentVoice);
	}

	private void UpdateView()
	{
		// When drawable, the button is yellow and enabled; otherwise it is gray, disabled and
		// shows the already-drawn text.
		if(drawable) {
			drawButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
			drawButton.ChangeText(AppLocalization.Dictionary.CollaboEventFortuneDraw);
			drawButton.EnableButton();
		} else {
			drawButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
			drawButton.ChangeText(AppLocalization.Dictionary.CollaboEventFortuneAlreadyDrawn);
			drawButton.DisableButton();
		}

		// イメージカード
		UIUtil.TrySetTexture(todayStatus, assetDictionary, imageAssetCode);
	}

	public void OnClickDraw()
	{
		var request = new CollaboEventFortuneDrawRequest(response.CollaboEvent.Id);
		CommunicateServer(request, Loading.LoadingViewType.Mini, (_response) => {
			CollaboEventFortuneDrawResponse drawResponse = _response as CollaboEventFortuneDrawResponse;
			this.assetDictionary.Merge(_response.AssetDictionary);

			// Set before the animations so the refresh at the end of the chain shows the disabled
			// button and the result image.
			drawable = false;
			imageAssetCode = drawResponse.ResultImageAssetCode;

			fortuneAnimator.Initialize(response.AnimationAssetCode, this.assetDictionary);

			// Modal view with a TouchEventListener on its layer. It stays open through the three
			// animations and is closed before the tap prompt.
			var animation = PresentModalView<PlainView>(PlainView.Prefab);
			ComponentUtil.GetComponent<TouchEventListener>(animation.Layer.gameObject);

			ActionChainManager chain = ActionChainManager.Create(gameObject);
			chain.Add((completion) => {
				characterHelper.PlayVoice(response.OpeningVoice);
				fortuneAnimator.PlayOpening(response.OpeningAnimationName, response.OpeningFortuneSeAssetCode, completion);
			});

			chain.Add((completion) => {
				fortuneAnimator.PlayPreviousResult(drawResponse.PreviousResultAnimationName, drawResponse.PreviousResultCharacterImageAssetCode, drawResponse.PreviousResultVoice, completion);
			});

			chain.Add((completion) => {
				fortuneAnimator.PlayResult(drawResponse.ResultAnimationName, completion);
			});

			chain.Add((completion) => {
				animation.Close();
				// The chain continues only when the touch screen view calls completion.
				TouchScreenView.PresentTouchScreenView(this, completion, LayerDefine.LayerDepth.ModalLayerL1);
			});

			chain.Add(() => {
				UpdateView();
				fortuneAnimator.CloseAnimation();
				characterHelper.PlayVoice(drawResponse.ResultVoice);
				// A server message, when present, is shown in a dialog after the result voice
				// starts.
				if(!string.IsNullOrEmpty(_response.AppMessage)) {
					ShowDialogView(_response.AppMessage, null, null, null, false, false, false);
				}
			});

			chain.Execute();
		});
	}
}
