/*
 * Shows a character's birthday present room. onWillAppear fetches the room data for the id in the
 * controller parameter and adds a mini character view. It reports completion only after that
 * view's motion manager has readied the character asset. onAppear sets the background, confetti
 * and an optional looping background animation, then shows the mini character and plays its
 * motion, again on each tap. The response, the view and its asset code are set in onWillAppear and
 * read by every later method.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class CharacterBirthdayPresentRoomController : AppPrefabController
{
	[SerializeField]
	CharacterBirthdayViewModel viewModel;
    [SerializeField]
    UILabel presentPoint;
    [SerializeField]
    GKUILayer backgroundAnimationLayer;
	[SerializeField]
	GKUILayer characterTapLayer;
	[SerializeField]
	GKUILayer screenEffectLayer;
	[SerializeField]
	ScreenEffectView screenEffectViewPrefab;
	[SerializeField]
	GKUILayer miniCharacterLayer;
	[SerializeField]
	Transform miniCharacterPosition;

    CharacterBirthdayPresentRoomResponse response;
	MiniCharacterView miniCharacterView;
	string miniCharacterAssetCode;
	/// <summary>
	/// Scale applied when the mini character is shown: 70% in x and y, unchanged in z.
	/// </summary>
	Vector3 characterScale = new Vector3(0.7f, 0.7f, 1.0f);

	public class ParameterKey
	{
		public static readonly string CharacterBirthdayId = "CharacterBirthdayId";
	}

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Character";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "CharacterBirthdayPresentRoomController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override void onWillAppear (ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		var characterBirthdayId = controllerParameter.GetValue<int>(CharacterBirthdayPresentRoomController.ParameterKey.CharacterBirthdayId);
		var request = new CharacterBirthdayPresentRoomRequest(characterBirthdayId);

		CommunicateServerOnWillAppear(request, delegate(ServerResponse _response) {
			// response
			response = _response as CharacterBirthdayPresentRoomResponse;

			miniCharacterAssetCode = response.CharacterBirthday.SdAssetCode;
			// The motion manager gets a one-entry dictionary holding only the character's asset,
			// looked up in the response's assets by SdAssetCode.
			var miniCharacterDictionary = new Dictionary<string, Asset>();
			miniCharacterDictionary.Add(miniCharacterAssetCode, response.AssetDictionary.Asset(miniCharacterAssetCode));

			// The view is placed at miniCharacterLayer's depth, cast to the LayerDepth enum.
			miniCharacterView = this.AddView<MiniCharacterView>(MiniCharacterView.Prefab, (LayerDefine.LayerDepth)miniCharacterLayer.LayerDepth);
			miniCharacterView.SsMotionManager.Ready(miniCharacterDictionary, delegate() {
				completion(ControllerTransitionStatus.Completed);
			});

		}, completion);
	}

	public override void onAppear ()
	{
	    UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);
        // 画面エフェクト（c_3047）
        var screenEffect = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
        screenEffect.SetEffect(ScreenEffectView.ScreenEffectKey.Story.Confetti, screenEffectLayer.LayerDepth, screenEffectLayer.LayerDepth);
        // 背景アニメーション
        if (!string.IsNullOrEmpty(response.AnimationAssetCode))
        {
            Asset animationAsset = null;
            response.AssetDictionary.TryGetValue(response.AnimationAssetCode, out animationAsset);
            if (animationAsset != null && animationAsset.IsLoaded)
            {
                var backGroundSsAsset = new SsAnimationAsset();
                backGroundSsAsset.Initialize(animationAsset);
                var backGroundMotion = this.AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)backgroundAnimationLayer.LayerDepth);
                // The response's AnimationName selects the root prefab, which then loops at
                // Vector3.zero.
                var partsRoot = backGroundSsAsset.GetRootPrefab(response.AnimationName);
                backGroundMotion.PlayLoop(partsRoot, Vector3.zero);
            }
        }
		// Shown at the local position of miniCharacterPosition with characterScale.
		miniCharacterView.SsMotionManager.Show(miniCharacterAssetCode, miniCharacterPosition.localPosition, characterScale);
		PlayCharacterMotion();
		TouchEventListener touchEventListener = ComponentUtil.GetComponent<TouchEventListener>(characterTapLayer.gameObject);
		touchEventListener.onClick += delegate(GameObject _go, Vector2 _pos) 
		{
			PlayCharacterMotion();
		};
		UpdateView();
	}

	private void UpdateView()
	{
        UIUtil.TrySetText(presentPoint, TextUtil.NumberFormat(response.CharacterBirthdayPresentPoint));
        viewModel.BindEntityToView(response.AssetDictionary, response.CharacterBirthday);
	}

	public void PlayCharacterMotion()
	{
		// Does nothing while the mini character view has not been created.
		if (miniCharacterView != null) {
			// The tap layer is disabled while the one-shot motion plays and re-enabled in its
			// completion callback, so a tap during a motion starts no second one.
			UIUtil.TrySetActive(characterTapLayer, false);
			miniCharacterView.PlayOnce(miniCharacterAssetCode, response.SsMotionType, response.SsMotionNumber, delegate(string _go) {
				UIUtil.TrySetActive(characterTapLayer, true);
			});
		}
	}
}
