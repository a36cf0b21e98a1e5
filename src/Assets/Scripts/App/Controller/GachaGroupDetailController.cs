/*
 * Shows one gacha group and lets the player open any of its gachas. Before the screen appears, it
 * fetches the group, its gachas, assets and draw history from the server, binds the group view and
 * history button, and only then reports completion. When the screen appears, it uses the gacha
 * whose id was passed in and opens that gacha's content dialog at once. If no id matches, it falls
 * back to the first gacha and opens no dialog. Tapping a list entry reopens the dialog for that
 * gacha.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class GachaGroupDetailController : AppPrefabController {
	public static string PrefabDirPath {
		get { return "Prefabs/Gacha"; }
	}

	public static string PrefabName {
		get { return "GachaGroupDetailController"; }
	}

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMMain; }
	}

	public class ParameterKey {
		public static readonly string GachaGroupId = "GachaGroupId";
		public static readonly string GachaId = "GachaId";
	}

	[SerializeField]
	private GachaGroupViewModel gachaGroupViewModel;

	[SerializeField]
	private GachaListView listView;

	[SerializeField]
	private GachaHistoryButton gachaHistoryButton;

	private int paramGachaId;

	private List<Gacha> gachas;
	private GachaGroup gachaGroup;
	private Gacha currentGacha;
	private Dictionary<string, Asset> assetDictionary;

	public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		int paramGachaGroupId = controllerParameter.GetValue<int>(ParameterKey.GachaGroupId);
		// Stored in a field because only onAppear, which runs later, uses it to pick the starting
		// gacha.
		paramGachaId = controllerParameter.GetValue<int>(ParameterKey.GachaId);

		CommunicateServerOnWillAppear (new GachaGroupDetailRequest (paramGachaGroupId), (_response) => {
			GachaGroupDetailResponse response = _response as GachaGroupDetailResponse;
			this.gachas = response.Gachas;
			this.gachaGroup = response.GachaGroup;
			this.assetDictionary = response.AssetDictionary;

			gachaGroupViewModel.BindEntityToView(response.AssetDictionary, gachaGroup);
			gachaHistoryButton.Initialize(response.GachaHistories);

			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear () {
		// Requires a non-empty gacha list, since indexing an empty list throws.
		currentGacha = gachas[0];
		foreach (Gacha gacha in gachas) {
			if (gacha.Id == paramGachaId) {
				currentGacha = gacha;
				ShowGachaContentDialog();
				break;
			}
		}
		// The selected id is either the matched gacha or the first one.
		listView.Initialize(gachas, assetDictionary, OnClickGacha, currentGacha.Id);
	}

	private void ShowGachaContentDialog()
	{
		GachaContentView viewScript = PresentModalView<GachaContentView>(GachaContentView.Prefab);
		GachaTabContentView gachaTabContent = viewScript.gameObject.GetComponent<GachaTabContentView>();
		gachaTabContent.Initialize(currentGacha, assetDictionary, gachaGroup.Id);
	}

	public void OnClickDetail() {
		Service<BrowserService>.SharedInstance.OpenURL(gachaGroup.HelpUrl, null, true);
	}

	/// <summary>
	/// Handed to the list view, so every tap replaces currentGacha before the dialog reads it.
	/// </summary>
	private void OnClickGacha(Gacha gacha) {
		currentGacha = gacha;
		ShowGachaContentDialog();
	}
}
