/*
 * Development viewer for Live2D models. It loads character first names from the server; picking a
 * name fetches that character's asset codes, or a code can be typed in. Either choice fetches the
 * asset and shows the model with motion controls. The input and viewer roots are toggled so that
 * only one of them is active. The back key returns from the viewer to the input, and from the
 * motion list to the motion controls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class Live2DViewerController : AppPrefabController {

	/// <summary>
	/// Optional key whose string prefills the asset code field.
	/// </summary>
	public class ParameterKey {

		public static readonly string AssetCode = "AssetCode";
	}


	public static string PrefabDirPath {

		get {
			return "Prefabs/Dev";
		}
	}

	public static string PrefabName {

		get {
			return "Live2DViewerController";
		}
	}

	[SerializeField]
	private UIInput assetCodeInputField;

	[SerializeField]
	private UIInput motionNameInputField;

	[SerializeField]
	private PopupTextSelector characterSelector;

	[SerializeField]
	private PopupTextSelector assetCodeSelector;

	[SerializeField]
	private UILabel modelNameLabel;

	[SerializeField]
	private Live2DCharacterHelper characterHelper;

	[SerializeField]
	private GameObject inputRoot;

	[SerializeField]
	private GameObject viewerRoot;

	[SerializeField]
	private GameObject motionControlRoot;

	[SerializeField]
	private GameObject motionListRoot;

	[SerializeField]
	private ListScrollView scrollView;

	[SerializeField]
	private DevMotionScrollViewItem scrollViewItemPrefab;

	/// <summary>
	/// Holds only the preloaded main-motions asset, merged into each fetched asset dictionary so
	/// the model has its base motions.
	/// </summary>
	private Dictionary<string, Asset> preloadAssetDictionary;

	private Dictionary<string, Asset> assetDictionary;

	private string assetCodeString;

	private List<string> characterFirstNames;

	/// <summary>
	/// controllerParameter may be null, in which case no asset code is read. The transition
	/// completes only after the first-name list arrives.
	/// </summary>
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		if (controllerParameter != null) {
			assetCodeString = controllerParameter.GetValue<string>(Live2DViewerController.ParameterKey.AssetCode);
		}
		preloadAssetDictionary = new Dictionary<string, Asset>();
		preloadAssetDictionary.Add(PreloadAssetCodes.Live2DMainmotions, GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions));
		DevCharacterFirstNameRequest request = new DevCharacterFirstNameRequest();
		CommunicateServerOnWillAppear(request, delegate(ServerResponse _response) {
			DevCharacterFirstNameResponse response = _response as DevCharacterFirstNameResponse;
			characterFirstNames = response.CharacterFirstNames;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear() {
		assetCodeInputField.value = assetCodeString;
		// Choosing a name requests that character's asset codes and refills the second selector,
		// whose Current value OnClickPlayButton2 plays.
		characterSelector.Initialize(characterFirstNames, false, null, null, delegate(string selectedText) {
			DevLive2DAssetListRequest request = new DevLive2DAssetListRequest(selectedText);
			CommunicateServer(request, delegate(ServerResponse _response) {
				DevLive2DAssetListResponse response = _response as DevLive2DAssetListResponse;
				assetCodeSelector.Initialize(response.AssetCodes, false, null, null, null);
			});
		});
	}

	public void OnClickPlayButton() {
		ShowViewer(assetCodeInputField.value);
	}

	public void OnClickPlayButton2() {
		ShowViewer(assetCodeSelector.Current);
	}

	/// <summary>
	/// Builds one row per motion name the helper reports, and each row plays its motion when
	/// chosen. It then swaps the motion controls for the list and registers a back-key action that
	/// swaps them back.
	/// </summary>
	public void OnClickMotionListButton() {
		List<UIWidget> widgetList = new List<UIWidget>();
		foreach (string motionName in characterHelper.MotionNames) {
			GameObject scrollElement = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
			DevMotionScrollViewItem devMotionScrollViewItem = scrollElement.GetComponent<DevMotionScrollViewItem>();
			devMotionScrollViewItem.Initialize(motionName, delegate(string _motionName) {
				characterHelper.PlayMotion(_motionName);
			});
			UIWidget widget = devMotionScrollViewItem.GetComponent<UIWidget>();
			widgetList.Add(widget);
		}
		scrollView.Initialize(widgetList, null);
		UIUtil.TrySetActive(motionControlRoot, false);
		UIUtil.TrySetActive(motionListRoot, true);
		GameKit.Service<BackKeyService>.SharedInstance.AddViewType(delegate {
			UIUtil.TrySetActive(motionControlRoot, true);
			UIUtil.TrySetActive(motionListRoot, false);
		});
	}

	/// <summary>
	/// The screen switches to the viewer as soon as the response arrives, before the character is
	/// ready. The character is bare, with an empty comments map and an empty voice list. Once the
	/// helper finishes initializing, the character is shown and a back-key action is registered
	/// that returns to the input.
	/// </summary>
	private void ShowViewer(string assetCode) {
		DevLive2DAssetRequest request = new DevLive2DAssetRequest(assetCode);
		CommunicateServer(request, delegate(ServerResponse _response) {
			UIUtil.TrySetActive(inputRoot, false);
			UIUtil.TrySetActive(viewerRoot, true);
			UIUtil.TrySetText(modelNameLabel, assetCode);
			DevLive2DAssetResponse response = _response as DevLive2DAssetResponse;
			Costume costume = response.Costume;
			Asset live2DMainMotion = GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
			assetDictionary = response.AssetDictionary;
			// Merge takes the main-motions entry from preloadAssetDictionary into the response's
			// assets before the helper receives them.
			assetDictionary.Merge(preloadAssetDictionary);
			Character character = new Character();
			character.CommentsMap = new CommentsMap();
			character.CommentsMap.Initialize(new Dictionary<string, string>());
			characterHelper.Initialize(character, costume, new List<Voice>(), assetDictionary, live2DMainMotion, delegate {
				characterHelper.ShowCharacters();
				GameKit.Service<BackKeyService>.SharedInstance.AddViewType(delegate {
					ShowInput();
				});
			});
		});
	}

	private void ShowInput() {
		UIUtil.TrySetActive(inputRoot, true);
		UIUtil.TrySetActive(viewerRoot, false);
	}

	public void PlayRundomMotion() {
		characterHelper.PlayRandomMotion(true);
	}

	public void PlayIdleMotion() {
		characterHelper.PlayIdleMotion(true);
	}

	/// <summary>
	/// Plays whatever motion name is typed in the field, separately from the motion list.
	/// </summary>
	public void PlayMotion() {
		characterHelper.PlayMotion(motionNameInputField.value);
	}
}
