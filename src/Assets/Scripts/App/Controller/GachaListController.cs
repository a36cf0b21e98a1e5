/*
 * Builds the gacha carousel and the content view for each gacha. After the server responds,
 * SetUpGachas reorders the list and picks the starting index. SetUpGachaTabContentViews then
 * creates one hidden content view per gacha, and SetUpGachaListView creates one banner item per
 * gacha and shows the current content view. The three calls must run in that order, because each
 * one reads what the previous one set. Gachas, content views and carousel items share the same
 * indices, so a focus index maps straight to a content view. Until the Gacha2 tutorial checkpoint
 * is passed, the tutorial gacha is preselected and onAppear plays a guided tutorial on it.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UniRx;
using UnityEngine;

public class GachaListController : AppPrefabController {
	public static string PrefabDirPath {
		get { return "Prefabs/Gacha"; }
	}

	public static string PrefabName {
		get { return "GachaListController"; }
	}

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMMain; }
	}

	public class ParameterKey {
		public static readonly string GachaId = "GachaId";
		public static readonly string CharacterId = "CharacterId";
	}

	[SerializeField]
	private CurvedScrollSelector gachaListView;
	[SerializeField]
	private CurvedScrollSelectorItem gachaListViewItemPrefab;
	[SerializeField]
	private GachaHistoryButton gachaHistoryButton;

	[SerializeField]
	private GachaTabParentView gachaTabParentView;

	private int? paramGachaId;
	private int? paramCharacterId;
	private List<Gacha> gachas;
	private List<GachaTabContentView> gachaTabContents;
	private List<Character> characters;
	private Dictionary<string, Asset> assetDictionary;
	private static readonly int TutorialGacha2Id = 1;
	/// <summary>
	/// Index of the tutorial gacha after reordering, or -1 when it is absent, because FindIndex
	/// returns -1 on no match.
	/// </summary>
	private int ppGachaIndex;
	private int currentGachaIndex;

	public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		CommunicateServerOnWillAppear (new GachaListRequest (), (_response) => {
			GachaListResponse response = _response as GachaListResponse;
			this.characters = response.Characters;
			this.assetDictionary = response.AssetDictionary;

			SetUpGachas(response, controllerParameter);
			SetUpGachaTabContentViews();
			SetUpGachaListView();

			gachaHistoryButton.Initialize(response.GachaHistories);

			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear () {
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Gacha2)) {
			// Requires ppGachaIndex to be a valid index whenever the checkpoint is not passed.
			GachaExecuteButton gachaButton = gachaTabContents[ppGachaIndex].GachaExecuteMin;
			// Each SelectMany waits for the previous step to emit, so the order is tutorial, then
			// popup, then tap guide, and finally a simulated tap on the execute button.
			TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.Gacha2_1)
				.SelectMany(_ => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Gacha2_1))
					.SelectMany(_ => TutorialConductor.ViewTapGuideAsObservable(gachaButton))
					.Subscribe(
						_ => gachaButton.OnClickSubmit()
					);
		}
	}

	private void SetUpGachas(GachaListResponse response, GameKit.ControllerParameter controllerParameter) {
		gachas = response.Gachas;

		// Matches are collected first, because removing items from gachas while enumerating it
		// would throw.
		List<Gacha> replaceCoinGachaList = new List<Gacha>();
		foreach (Gacha gacha in gachas) {
			if (gacha.ReplacesCoinGacha) {
				replaceCoinGachaList.Add(gacha);
			}
		}

		// Each replacing gacha is moved to CoinGachaIndex, and later ones push earlier ones back.
		// With index 1, [A,R1,B,R2] becomes [A,R1,B,R2] and then [A,R2,R1,B].
		foreach (Gacha replaceCoinGacha in replaceCoinGachaList) {
			gachas.Remove(replaceCoinGacha);
			gachas.Insert(GachaListResponse.Index.CoinGachaIndex, replaceCoinGacha);
		}

		// Reversal happens after the moves, so the index lookups below refer to the reversed
		// order.
		gachas.Reverse ();
		ppGachaIndex = gachas.FindIndex(gacha => gacha.Id == TutorialGacha2Id);

		currentGachaIndex = 0;
		if (controllerParameter != null && controllerParameter.ContainsKey (ParameterKey.GachaId)) {
			paramGachaId = controllerParameter.GetValue<int> (ParameterKey.GachaId);
			currentGachaIndex = gachas.FindIndex (gacha => gacha.Id == paramGachaId);
		}

		// A missing GachaId key or an unknown id both end up here at index 0.
		if (currentGachaIndex < 0) {
			currentGachaIndex = 0;
		}

		if (controllerParameter != null && controllerParameter.ContainsKey (ParameterKey.CharacterId)) {
			paramCharacterId = controllerParameter.GetValue<int> (ParameterKey.CharacterId);
		}

		// The tutorial overrides any requested gacha.
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Gacha2)) {
			currentGachaIndex = ppGachaIndex;
		}
	}

	private void SetUpGachaTabContentViews() {
		this.gachaTabContents = new List<GachaTabContentView>();

		foreach (Gacha gacha in this.gachas) {
			GachaTabContentView gachaTabContent;

			if (gacha.CharacterSelectable) {
				gachaTabContent = this.gachaTabParentView.CreateCharacterSelectable(gacha, this.assetDictionary, this.characters, this.paramCharacterId);
			} else {
				gachaTabContent = this.gachaTabParentView.CreateNormal(gacha, this.assetDictionary);
			}

			// All content views start hidden; SetUpGachaListView shows only the current one.
			gachaTabContent.gameObject.SetActive(false);
			gachaTabContents.Add(gachaTabContent);
		}
	}

	private void SetUpGachaListView() {
		List<CurvedScrollSelectorItem> items = new List<CurvedScrollSelectorItem>();

		foreach (Gacha gacha in this.gachas) {
			GameObject item = GameObjectUtil.CreateGameObject(this.gachaListViewItemPrefab.gameObject, this.gachaListView.gameObject);
			CurvedScrollSelectorItem curvedScrollSelectorItem = item.GetComponent<CurvedScrollSelectorItem>();
			curvedScrollSelectorItem.Initialize(gacha.BannerAssetCode, this.assetDictionary, this.gachaListView.OnClickItem);
			items.Add(curvedScrollSelectorItem);
		}

		// The selector calls this callback to show or hide each banner item.
		this.gachaListView.Initialize (items, currentGachaIndex, (_item, _state) => {
			_item.SetVisible(_state);
		});

		this.gachaListView.OnChangeCurrentFocusIndex = OnCurrentItemChange;

		this.gachaTabContents [currentGachaIndex].gameObject.SetActive (true);
	}

	/// <summary>
	/// Only newItemIndex matters here; every content view except that one is hidden.
	/// </summary>
	private void OnCurrentItemChange(int currentItemIndex, int newItemIndex) {
		currentGachaIndex = newItemIndex;

		for (int i = 0; i < this.gachaTabContents.Count; i++) {
			this.gachaTabContents [i].SetVisible (i == currentGachaIndex);
		}
	}
}
