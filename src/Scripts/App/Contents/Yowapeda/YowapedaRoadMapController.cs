/*
 * Shows the event road map. Before the screen appears it loads the road-map response. It then
 * builds a vertically scrolling background holding the route points and an anchor for the partner
 * pair, plays both mini characters on that anchor, and fills the area, distance and badge labels.
 * That response is state shared by onAppear, PlayBGM and every click handler, so onWillAppear must
 * finish first. Update clamps the scroll position every frame. A partner change fetches the
 * character list once per controller, lets the user pick, and then reloads the mini characters
 * with the new right-hand assets.
 */
using System.Collections.Generic;
using GameKit;

using UnityEngine;

public class YowapedaRoadMapController : AppPrefabController
{
	[SerializeField]
	private SimpleScrollView scrollView;

	[SerializeField]
	private UITexture roadMapBackgroundPrefab;

	[SerializeField]
	private YowapedaRoadMapPointItem roadMapPointItemPrefab;

	[SerializeField]
	private YowapedaRoadMapMiniCharacterBinder roadMapMiniCharacterBinderPrefab;

	[SerializeField]
	private UILabel areaLabel;

	[SerializeField]
	private UILabel cyclingDistanceLabel;

	[SerializeField]
	private UILabel nextBonusDistanceLabel;

	[SerializeField]
	private IconBadge distanceBonusListBadge;

	[SerializeField]
	private IconBadge trainingGameBadge;

	[SerializeField]
	private Header header;

	/// <summary>
	/// Set once in onWillAppear and not replaced afterwards; partner changes update only
	/// currentPartnerCharacterId and the right mini character.
	/// </summary>
	private CollaboEventYowapedaRoadMapResponse response;
	/// <summary>
	/// Updated after each accepted partner change so the current partner is always excluded from
	/// the next selection list.
	/// </summary>
	private int currentPartnerCharacterId;
	/// <summary>
	/// Created in SetUpScrollView, which onAppear runs before PlayMiniCharacter, so the Ready
	/// callback can bind the characters to it.
	/// </summary>
	private YowapedaRoadMapMiniCharacterBinder miniCharacterBinder;
	private MiniCharacterView miniCharacterView;
	/// <summary>
	/// Stays null until the first partner change, then is cached so later changes skip the list
	/// request.
	/// </summary>
	private CharacterForListsResponse characterForListsResponse;

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Yowapeda";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "YowapedaRoadMapController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
	{
		CommunicateServerOnWillAppear(new CollaboEventYowapedaRoadMapRequest(), (ServerResponse _response) =>
		{
			// On success the response and starting partner are stored before completion is
			// reported, so onAppear can rely on them.
			response = _response as CollaboEventYowapedaRoadMapResponse;
			currentPartnerCharacterId = response.PartnerCharacterId;

			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		// 背景の作成
		SetUpScrollView();

		// パートナーキャラ
		miniCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL3);
		miniCharacterView.DisableEffect();
		// The first right-hand character comes from the road-map response; a partner change calls
		// this again with the change response's code and assets.
		PlayMiniCharacter(response.RightSsAssetCode, response.AssetDictionary);

		// 各種情報
		GameKit.UIUtil.TrySetText(areaLabel, string.Format(AppLocalization.Dictionary.CollaboEventYowapedaRoadMapAreaFormat, response.CurrentAreaNumber));
		// Formats with digit grouping, e.g. 12345 becomes "12,345" under a culture that groups
		// with commas.
		GameKit.UIUtil.TrySetText(cyclingDistanceLabel, string.Format("{0:#,0}", response.CyclingDistance));
		GameKit.UIUtil.TrySetText(nextBonusDistanceLabel, string.Format("{0:#,0}", response.NextBonusDistance));
		distanceBonusListBadge.Text = response.DistanceBonusBadgeText;
		trainingGameBadge.Text = response.TrainingBadgeText;

		// ヘッダー
		header.SetTitle(response.HeaderTitle);
		header.SetParentTitle(response.CollaboEvent.Name);
	}

	public override void PlayBGM()
	{
		// An empty or null event BGM code falls back to the controller's default, BGMMain.
		if (string.IsNullOrEmpty(response.BgmAssetCode))
		{
			base.PlayBGM();
			return;
		}

		CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
	}

	private void Update()
	{
		// Re-clamped every frame so the view stays inside the range the scroll view reports.
		AdjustScrollPosition();
	}

	/// <summary>
	/// The background is the only scroll item, spaced by its own height. The point items and the
	/// character anchor are its children, so they scroll together with it.
	/// </summary>
	private void SetUpScrollView()
	{
		var items = new List<UIWidget>();

		// スクロールビューのアイテムを作成
		var widget = CreateScrollViewItem();

		// ポイント配置
		foreach (var eventPoint in response.RoadMapPoints)
		{
			var pointObject = GameObjectUtil.CreateGameObject(roadMapPointItemPrefab.gameObject, widget.gameObject);
			var pointSelectItem = pointObject.GetComponent<YowapedaRoadMapPointItem>();
			pointSelectItem.Initialize(eventPoint);
		}

		// ポジション調整するやつ
		var positionObject = GameObjectUtil.CreateGameObject(roadMapMiniCharacterBinderPrefab.gameObject, widget.gameObject);
		miniCharacterBinder = positionObject.GetComponent<YowapedaRoadMapMiniCharacterBinder>();
		// The anchor sits at the server-given character position in the background's local space;
		// the mini characters are bound to it later.
		PositionUtil.LocalPositionAtXY(positionObject, response.CharacterPosition.X, response.CharacterPosition.Y);

		items.Add(widget);

		// スクロールビュー初期化
		var sheet = scrollView.gameObject.AddComponent<LimitedGridSheet>();
		sheet.Orientation = GridSheet.OrientationType.TopToBottom;
		sheet.ItemsInterval = items[0].height;
		sheet.Initialize(items);

		scrollView.Initialize(sheet, SimpleScrollView.Style.Smooth);
		scrollView.SetMovements(false, true);
		scrollView.VerticalAlign = SimpleScrollView.VerticalAlignType.Bottom;
		// Opens scrolled to the character's height, then clamps at once because that Y may lie
		// outside the scrollable range.
		scrollView.ScrollPosition = new Vector2(0.0f, response.CharacterPosition.Y);
		AdjustScrollPosition();
	}

	private UIWidget CreateScrollViewItem()
	{
		// スクロールビューアイテム作成
		var backgroundObject = GameObjectUtil.CreateGameObject(roadMapBackgroundPrefab.gameObject, scrollView.gameObject);
		var texture = backgroundObject.GetComponent<UITexture>();

		// 画像取得
		UIUtil.TrySetTexture(texture, response.AssetDictionary, response.BackgroundAssetCode);

		return backgroundObject.GetComponent<UIWidget>();
	}

	/// <summary>
	/// Clamps only y into [Bottom, Top], applying each bound only when it is set; e.g. with Top 800
	/// and Bottom 0, y 950 becomes 800 and y -40 becomes 0.
	/// </summary>
	private void AdjustScrollPosition()
	{
		var position = scrollView.ScrollPosition;

		var range = scrollView.ScrollPositionRange;
		if (range.Top.HasValue && position.y > range.Top)
		{
			position.y = range.Top.Value;
		}

		if (range.Bottom.HasValue && position.y < range.Bottom)
		{
			position.y = range.Bottom.Value;
		}

		scrollView.ScrollPosition = position;
	}

	/// <summary>
	/// Reloads the pair: the left code always comes from the road-map response and the right one
	/// from the caller. Dictionary.Add throws on equal keys, so the two codes must differ. Once
	/// both assets are ready, each character is shown at the origin, looped with the same motion
	/// setting, and attached to its side of the binder.
	/// </summary>
	private void PlayMiniCharacter(string rightSsAssetCode, Dictionary<string, Asset> rightAssetDictionary)
	{
		// Cleared before each reload because this runs again on every partner change.
		miniCharacterView.SsMotionManager.Clear();
		var keyValues = new Dictionary<string, Asset>();
		keyValues.Add(response.LeftSsAssetCode, response.AssetDictionary.Asset(response.LeftSsAssetCode));
		keyValues.Add(rightSsAssetCode, rightAssetDictionary.Asset(rightSsAssetCode));
		miniCharacterView.SsMotionManager.Ready(keyValues, () =>
		{
			miniCharacterView.SsMotionManager.Show(response.LeftSsAssetCode, Vector3.zero);
			miniCharacterView.PlayLoop(response.LeftSsAssetCode, response.MotionSetting.MotionType, response.MotionSetting.MotionNumber, 0);
			miniCharacterBinder.BindToLeft(miniCharacterView.SsMotionManager.GetBaseObject(response.LeftSsAssetCode));

			miniCharacterView.SsMotionManager.Show(rightSsAssetCode, Vector3.zero);
			miniCharacterView.PlayLoop(rightSsAssetCode, response.MotionSetting.MotionType, response.MotionSetting.MotionNumber, 0);
			miniCharacterBinder.BindToRight(miniCharacterView.SsMotionManager.GetBaseObject(rightSsAssetCode));
		});
	}

	/// <summary>
	/// Runs an action chain: fetch the selectable characters (only while none are cached), show the
	/// selection modal, stop if nothing was chosen, then send the change and reload the mini
	/// characters.
	/// </summary>
	public void OnClickChangePartner()
	{
		int? selectedCharacterId = null;

		var actionChain = ActionChainManager.Create(base.gameObject);

		if (characterForListsResponse == null)
		{
			actionChain.Add((System.Action completion) =>
			{
				var request = new CharacterForListsRequest();
				request.AssetTypes = new List<CharacterForList.AssetType>() { CharacterForList.AssetType.CharacterUnitIcon };
				CommunicateServer(request, (ServerResponse _response) =>
				{
					characterForListsResponse = _response as CharacterForListsResponse;
					completion();
				});
			});
		}

		actionChain.Add((System.Action completion) =>
		{
			var modalView = PresentModalView<SelectCharacterView>(SelectCharacterView.Prefab, true, true);

			// The current partner and the server's reject list are both kept out of the choices.
			var rejectIds = new List<int>();
			rejectIds.Add(currentPartnerCharacterId);
			rejectIds.AddRange(response.RejectPartnerCharacterIds);

			modalView.Initialize(AppLocalization.Dictionary.CollaboEventYowapedaChangePartner, characterForListsResponse.CharacterForLists, rejectIds, null, null, characterForListsResponse.AssetDictionary);
			modalView.AddOnCloseDelegate((UILayerView _layer) =>
			{
				// Closing records the modal's selection and advances the chain whether or not a
				// character was picked.
				selectedCharacterId = modalView.SelectedCharacterId;
				completion();
			});
		});

		actionChain.Add((System.Action completion) =>
		{
			// Without a selection the chain is disabled and destroyed instead of completed, so the
			// change request never runs and .Value is read only when it is set.
			if (selectedCharacterId.HasValue)
			{
				completion();
				return;
			}

			actionChain.Disable();
			UnityEngine.Object.Destroy(actionChain);
		});

		actionChain.Add(() =>
		{
			var request = new CollaboEventYowapedaChangePartnerRequest(selectedCharacterId.Value);
			CommunicateServer(request, (ServerResponse _response) =>
			{
				// The partner id changes only after the server answers the change request.
				currentPartnerCharacterId = selectedCharacterId.Value;
				var changeResponse = _response as CollaboEventYowapedaChangePartnerResponse;

				// ミニキャラを切り替え
				PlayMiniCharacter(changeResponse.RightSsAssetCode, changeResponse.AssetDictionary);
			});
		});

		actionChain.Execute();
	}

	public void OnClickDistanceBonusList()
	{
		var controllerParameter = CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<YowapedaDistanceBonusListController>(controllerParameter);
	}

	public void OnClickLiveStage()
	{
		var modalView = PresentModalView<YowapedaSelectLiveStageCharacterView>(YowapedaSelectLiveStageCharacterView.Prefab, true, true);
		modalView.Initialize(response.LiveStageCharacters, response.LiveStageInfos, response.AssetDictionary, (YowapedaLiveStageInfo _liveStageInfo) =>
		{
			var controllerParameter = CreateControllerParameterAddedReturnAction(null);
			controllerParameter.Add(YowapedaLiveStageController.ParameterKey.AreaId, _liveStageInfo.AreaId);
			AppApplication.SwitchController<YowapedaLiveStageController>(controllerParameter);
		});
	}

	public void OnClickTrainingGame()
	{
		var itemCount = response.TrainingItemCount;
		var modalView = PresentModalView<YowapedaTrainingGameUseItemView>(YowapedaTrainingGameUseItemView.Prefab, true, true);
		modalView.Initialize(itemCount, (int _count) =>
		{
			var controllerParameter = CreateControllerParameterAddedReturnAction(null);
			controllerParameter.Add(YowapedaTrainingGameController.ParameterKey.ItemCount, _count);
			AppApplication.SwitchController<YowapedaTrainingGameController>(controllerParameter);
		});

		modalView.OnClickRule = () =>
		{
			var ruleView = PresentModalView<RuleView>(RuleView.Prefab, modalView.Layer.LayerDepth + 1, true, true);
			ruleView.Initialize(AppLocalization.Dictionary.CollaboEventYowapedaTrainingGame, response.TrainingRuleAssetCodes, response.TrainingRuleUrl, response.AssetDictionary);
		};
	}
}
