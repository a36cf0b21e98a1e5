/*
 * Runs the quest day screen. Before the screen appears it loads a QuestAreaListResponse, either
 * one passed in or one fetched from the server, then preloads assets and sets up the mini
 * characters. On appear it creates one lesson button per area and takes one of three start paths:
 * resuming from a passed area-select response, returning from battle, or a fresh start with an
 * optional opening. Tapping the selected button again sends an area-select request. That response
 * replaces userCurrentQuest and plays the lesson through messagePanel callbacks, then runs the
 * event, live and next-controller checks. If nothing switches controllers, the view is reset and
 * the next lesson is prepared. lessonButtons and selectedButton are shared by most methods, so
 * InitializeLessonButtons must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UniRx;
using UnityEngine;

public class QuestController : AppPrefabController
{
	/// <summary>
	/// String keys that onWillAppear reads from the incoming ControllerParameter.
	/// </summary>
	public class ParameterKey
	{
		public static readonly string QuestId = "QuestId";
		public static readonly string QuestAreaListResponse = "QuestAreaListResponse";
		public static readonly string QuestAreaSelectResponse = "QuestAreaSelectResponse";
		public static readonly string UserCurrentQuest = "UserCurrentQuest";
		public static readonly string ShowOpening = "ShowOpening";
		public static readonly string FromBattle = "FromBattle";
		public static readonly string SelectedAreaIndex = "SelectedAreaIndex";
	}

	[SerializeField]
	private QuestBackground background;

	[SerializeField]
	private GameObject lessonButtonsParent;

	[SerializeField]
	private SsMotionView lessonButtonSsMotionView;

	[SerializeField]
	private QuestLessonButton lessonButtonPrefab;

	[SerializeField]
	private QuestLessonButtonTouchHandler lessonButtonTouchHandler;

	[SerializeField]
	private QuestLiveButton liveButton;

	[SerializeField]
	private QuestJewelPanel jewelPanel;

	[SerializeField]
	private QuestDropMaterialCount dropMaterialCount;

	[SerializeField]
	private QuestLuck luck;

	[SerializeField]
	private QuestTimeTable timeTable;

	[SerializeField]
	private QuestMessagePanel messagePanel;

	[SerializeField]
	private QuestLessonName lessonName;

	[SerializeField]
	private QuestFeverGauge feverGauge;

	[SerializeField]
	private QuestFeverEffector feverEffector;

	[SerializeField]
	private QuestCardInfoView cardInfoView;

	[SerializeField]
	private QuestStartView startView;

	[SerializeField]
	private QuestFooterMessage footerMessage;

	[SerializeField]
	private ScreenEffectView screenEffectView;

	[SerializeField]
	private QuestEffectiveStateView effectiveStateView;

	[SerializeField]
	private QuestMiniCharacterService miniCharacterService;

	[SerializeField]
	private QuestMiniCharacterEffector miniCharacterEffector;

	[SerializeField]
	private QuestJewelAnimation jewelAnimation;

	[SerializeField]
	private QuestDropMaterialAnimation dropMaterialAnimation;

	/// <summary>
	/// Every area's UserCards joined in area order by LoadResponse; used for card infos, mini
	/// characters and finding the event card.
	/// </summary>
	private List<UserCard> allUserCards;

	private QuestCategory questCategory;

	private Quest quest;

	private UserQuest userQuest;

	private List<QuestArea> questAreas;

	/// <summary>
	/// Current day state. Each area-select response replaces it, so code that runs after
	/// SendAreaSelectRequest reads the new day's values.
	/// </summary>
	private UserCurrentQuest userCurrentQuest;

	/// <summary>
	/// Starts from the list response, is overwritten by each area-select response, and is set to
	/// the live view's IsAccepted in CheckLive.
	/// </summary>
	private bool raidLiveExist;

	private RaidLive raidLive;

	private Dictionary<string, Asset> assetMap;

	private string bgmAssetCode;

	private List<QuestLessonButton> lessonButtons;

	/// <summary>
	/// Assigned only in SelectArea. PrepareLesson, InitializeView, StartEvent and
	/// CheckNextController all dereference it, so a selection must already exist;
	/// InitializeLessonButtons makes one.
	/// </summary>
	private QuestLessonButton selectedButton;

	private bool showOpening;

	private bool fromBattle;

	/// <summary>
	/// When it has a value, InitializeLessonButtons uses it as the starting button index instead of
	/// the default.
	/// </summary>
	private int? prevSelectedAreaIndex;

	private QuestAreaListResponse questAreaListResponse;

	private QuestAreaSelectResponse questAreaSelectResponse;

	private SsAnimationAsset uiAnimationAsset;

	/// <summary>
	/// Clamped to the last button index before use. With 3 areas Min(3, 2) = 2 picks the third
	/// button; with 5 areas index 3 picks the fourth.
	/// </summary>
	private static readonly int defaultSelectedButtonIndex = 3;

	public static string PrefabDirPath => "Prefabs/Quest";

	public static string PrefabName => "QuestController";

	/// <summary>
	/// Resolves userCurrentQuest in priority order: the explicit parameter, then the passed select
	/// response, then the passed list response. If a list response was passed, no request is sent;
	/// completion is handed to LoadResponse either way.
	/// </summary>
	public override void onWillAppear(global::GameKit.ControllerParameter controllerParameter, Action<global::GameKit.IControllerTransitionStatus> completion)
	{
		if (controllerParameter != null)
		{
			showOpening = controllerParameter.GetValue<bool>(ParameterKey.ShowOpening);
			fromBattle = controllerParameter.GetValue<bool>(ParameterKey.FromBattle);
			prevSelectedAreaIndex = controllerParameter.GetValue<int?>(ParameterKey.SelectedAreaIndex);
			questAreaSelectResponse = controllerParameter.GetValue<QuestAreaSelectResponse>(ParameterKey.QuestAreaSelectResponse);
			questAreaListResponse = controllerParameter.GetValue<QuestAreaListResponse>(ParameterKey.QuestAreaListResponse);
			userCurrentQuest = controllerParameter.GetValue<UserCurrentQuest>(ParameterKey.UserCurrentQuest);
			if (userCurrentQuest == null)
			{
				if (questAreaSelectResponse != null)
				{
					userCurrentQuest = questAreaSelectResponse.UserCurrentQuest;
				}
				else if (questAreaListResponse != null)
				{
					userCurrentQuest = questAreaListResponse.UserCurrentQuest;
				}
			}
			// Skips the server round trip when the caller already supplied the area list.
			if (questAreaListResponse != null)
			{
				LoadResponse(questAreaListResponse, completion);
				return;
			}
		}
		// Reached when no parameter or no list response was given. The fresh response's
		// UserCurrentQuest replaces anything resolved above.
		CommunicateServerOnWillAppear(new QuestAreaListRequest(), delegate(ServerResponse _response)
		{
			questAreaListResponse = _response as QuestAreaListResponse;
			userCurrentQuest = questAreaListResponse.UserCurrentQuest;
			LoadResponse(questAreaListResponse, completion);
		}, completion);
	}

	/// <summary>
	/// Caches the response fields and builds allUserCards. The transition completes only after the
	/// preload switch and miniCharacterService.Initialize have both called back. completion is also
	/// forwarded to SwitchOnWillAppear.
	/// </summary>
	private void LoadResponse(QuestAreaListResponse response, Action<global::GameKit.IControllerTransitionStatus> completion)
	{
		quest = response.Quest;
		userQuest = response.UserQuest;
		questAreas = response.QuestAreas;
		raidLiveExist = response.RaidLiveExist;
		questCategory = response.QuestCategory;
		allUserCards = new List<UserCard>();
		foreach (QuestArea questArea in questAreas)
		{
			allUserCards.AddRange(questArea.UserCards);
		}
		assetMap = response.AssetDictionary;
		bgmAssetCode = response.Quest.BgmAssetCode;
		Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Quest, delegate
		{
			miniCharacterService.Initialize(response.AssetDictionary, allUserCards, delegate
			{
				completion(global::GameKit.ControllerTransitionStatus.Completed);
			});
		}, completion);
	}

	/// <summary>
	/// A null or empty BGM code from the quest falls back to the common Success BGM. Otherwise the
	/// quest BGM loops on the BGM layer under this object's name.
	/// </summary>
	public override void onAppear()
	{
		ClearTransitionHistory();
		SetBackKeyActionOnQuest();
		if (string.IsNullOrEmpty(bgmAssetCode))
		{
			CommonAudioPlayer.PlayBGM(CommonAudioPlayer.BGMType.Success);
		}
		else
		{
			Service<AudioPlayService>.SharedInstance.PlayLoop(base.name, bgmAssetCode, AudioPlayService.AudioLayerType.BGM);
		}
		InitializeGame();
	}

	public override void OnDisappear()
	{
		ClearTransitionHistory();
	}

	/// <summary>
	/// Fetches character love data on every open before presenting the menu. The menu's mission and
	/// event buttons are routed back to this controller's handlers.
	/// </summary>
	public void OnClickMenuButton()
	{
		QuestCharacterLovesRequest request = new QuestCharacterLovesRequest();
		CommunicateServer(request, delegate(ServerResponse _response)
		{
			QuestCharacterLovesResponse questCharacterLovesResponse = _response as QuestCharacterLovesResponse;
			QuestMenuView questMenuView = PresentModalView<QuestMenuView>(QuestMenuView.Prefab);
			questMenuView.Initialize(userCurrentQuest, questCharacterLovesResponse.UserCards, questCharacterLovesResponse.CharacterIdHeartsCountMap, questCharacterLovesResponse.AssetDictionary);
			questMenuView.OnClickMissionButtonAction = OnClickMissionButton;
			questMenuView.OnClickEventButtonAction = OnClickEventButton;
		});
	}

	public void OnClickMissionButton()
	{
		PresentModalView<QuestMissionInfoView>(QuestMissionInfoView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, isNavigation: true, isEnableTouchCloseButton: false).SetQuestAndUserQuest(quest, userQuest);
	}

	public void OnClickEventButton()
	{
		QuestEventsRequest request = new QuestEventsRequest(quest.Id);
		CommunicateServer(request, delegate(ServerResponse _response)
		{
			QuestEventsResponse questEventsResponse = _response as QuestEventsResponse;
			PresentModalView<QuestEventProgressView>(QuestEventProgressView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, isNavigation: true, isEnableTouchCloseButton: false).SetUserQuestAndCardEventSummaries(questEventsResponse.UserQuest, questEventsResponse.CardEventSummaries);
		});
	}

	public void OnClickConfirmJewelButton()
	{
		QuestJewelInfoView questJewelInfoView = PresentModalView<QuestJewelInfoView>(QuestJewelInfoView.Prefab);
		questJewelInfoView.SetJewelsCountMap(userCurrentQuest.JewelsCountMap);
	}

	/// <summary>
	/// Does nothing unless a raid live exists. The live list's back key leads to MyPageController,
	/// not back here.
	/// </summary>
	public void OnClickLiveButton()
	{
		if (raidLiveExist)
		{
			AppApplication.SwitchController<LiveListController>(new global::GameKit.ControllerParameter
			{
				BackKeyAction = delegate
				{
					AppApplication.SwitchController<MyPageController>();
				}
			});
		}
	}

	/// <summary>
	/// Two-step input: a tap on an unselected button only previews that area through SelectArea. A
	/// tap on the already selected button plays the OK sound and submits the area to the server.
	/// </summary>
	public void OnClickLessonButton(QuestLessonButton lessonButton)
	{
		if (lessonButton.IsSelected())
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
			SendAreaSelectRequest(lessonButton.QuestArea);
		}
		else
		{
			SelectArea(lessonButton);
		}
	}

	/// <summary>
	/// Selection without submitting. It is ignored for the selected button so SelectArea does not
	/// redraw the same area again.
	/// </summary>
	public void OnSelectLessonButton(QuestLessonButton lessonButton)
	{
		if (!lessonButton.IsSelected())
		{
			SelectArea(lessonButton);
		}
	}

	/// <summary>
	/// Tutorial variant of the tap. The request retries on network errors, and completion runs only
	/// after the select response has been handled. On an unselected button only SelectArea runs,
	/// and completion is not called.
	/// </summary>
	public void OnClickTutorialLessonButton(QuestLessonButton lessonButton, Action completion)
	{
		if (lessonButton.IsSelected())
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
			SendAreaSelectRequest(lessonButton.QuestArea, isRetryOnNetworkError: true, delegate
			{
				completion();
			});
		}
		else
		{
			SelectArea(lessonButton);
		}
	}

	/// <summary>
	/// Order matters here. uiAnimationAsset must exist before the widgets that take it. Lesson
	/// buttons must exist before the start paths, because InitializeView and PrepareLesson read
	/// lessonButtons and selectedButton. The start path is chosen by priority: a passed select
	/// response, then fromBattle, then a fresh start.
	/// </summary>
	private void InitializeGame()
	{
		uiAnimationAsset = new SsAnimationAsset();
		uiAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.ProduceUI);
		jewelPanel.Initialize(userCurrentQuest.JewelsCountMap);
		// Hidden by default and shown only when there are material types to display.
		UIUtil.TrySetActive(dropMaterialCount, isVisible: false);
		if (!ListUtil.IsNullOrEmpty(userCurrentQuest.DisplayMaterialTypeIds))
		{
			UIUtil.TrySetActive(dropMaterialCount, isVisible: true);
			dropMaterialCount.UpdateSprite(userCurrentQuest.MaterialGroupKey, userCurrentQuest.DisplayMaterialTypeIds);
			dropMaterialCount.UpdateDay(userCurrentQuest.Day);
			dropMaterialCount.UpdateCount(userCurrentQuest.Day, userCurrentQuest.MaterialsMap, userCurrentQuest.DisplayMaterialTypeIds);
		}
		lessonName.Initialize(uiAnimationAsset);
		luck.Initialize(uiAnimationAsset);
		liveButton.Initialize(uiAnimationAsset);
		feverGauge.Initialize(uiAnimationAsset);
		cardInfoView.Initialize(allUserCards, userCurrentQuest, uiAnimationAsset);
		effectiveStateView.Initialize(userCurrentQuest.EffectiveItems, userCurrentQuest.EffectiveFactorNames);
		// Hooks the jewel drop animation to the panel so the animation drives the panel's counts.
		jewelAnimation.OnAddPoint = jewelPanel.AddPoint;
		jewelAnimation.OnFinishDropJewel = jewelPanel.FinishDropJewel;
		jewelAnimation.OnStartDropJewel = jewelPanel.StartDropJewel;
		InitializeLessonButtons();
		// Fever is already active when the user's fever points are at or above the maximum.
		if (IsFeverNow())
		{
			feverGauge.StartFever();
		}
		if (questAreaSelectResponse != null)
		{
			StartFromAreaSelectResponse();
		}
		else if (fromBattle)
		{
			StartFromBattle();
		}
		else
		{
			InitializeView();
			if (showOpening)
			{
				startView.StartOpening(questCategory, quest, delegate
				{
					startView.Hide();
					PrepareLesson(delegate
					{
						// Tutorial steps are chained with SelectMany, so each step starts only
						// after the previous one emits. They run only once the opening has
						// finished and the lesson buttons are shown.
						if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestBegin))
						{
							TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestBegin).SelectMany((UniRx.Unit _) => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest1_2)).SelectMany((UniRx.Unit _) => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestBegin2))
								.Subscribe();
						}
					});
				});
			}
			else
			{
				startView.Hide();
				PrepareLesson();
			}
		}
	}

	/// <summary>
	/// Static, and registers nothing until the tutorial is finished. The back key opens a confirm
	/// dialog whose confirm action goes to MyPageController. The dialog's close delegate calls this
	/// method again, so the handler is registered anew for later presses.
	/// </summary>
	public static void SetBackKeyActionOnQuest()
	{
		if (TutorialConductor.IsTutorialFinished())
		{
			Service<BackKeyService>.SharedInstance.AddControllerType(delegate
			{
				DialogView dialogView = AppApplication.RootController.PresentModalView<DialogView>(DialogView.Prefab, LayerDefine.LayerDepth.AlertDialogLayer);
				dialogView.Initialize(AppLocalization.Dictionary.Confirm, AppLocalization.Dictionary.QuestExitConfirmMessage, delegate
				{
					AppApplication.SwitchController<MyPageController>();
				}, delegate
				{
				});
				dialogView.AddOnCloseDelegate(delegate
				{
					SetBackKeyActionOnQuest();
				});
			});
		}
	}

	/// <summary>
	/// The time table first changes to the remaining days. Its callback then applies the selected
	/// area's background, effect, characters and card infos, and shows the footer and buttons.
	/// completion is optional and runs after the buttons finish showing.
	/// </summary>
	private void PrepareLesson(Action completion = null)
	{
		timeTable.Change(userCurrentQuest.RemainingDays, delegate
		{
			background.ChangeBackground(selectedButton.QuestArea, assetMap);
			SetScreenEffect(selectedButton.QuestArea.ScreenEffectKey);
			ShowCharacters(selectedButton.QuestArea.UserCards);
			ShowCardInfos(selectedButton.QuestArea.UserCards, selectedButton.QuestArea.MainLessonType);
			footerMessage.Show();
			ShowButtons(delegate
			{
				completion?.Invoke();
			});
		});
	}

	/// <summary>
	/// Resets the scene to a neutral state between lessons. SelectArea briefly applies the area's
	/// look, which the following lines override with the common background, no effect, and hidden
	/// characters and infos; PrepareLesson applies the area look again later. Pass false when
	/// CheckLive will update the live button instead.
	/// </summary>
	private void InitializeView(bool updateLiveButton = true)
	{
		HideButtonsForce();
		if (selectedButton == null)
		{
			// Only when nothing is selected yet; same clamp as in InitializeLessonButtons.
			int num = Math.Min(defaultSelectedButtonIndex, lessonButtons.Count - 1);
			SelectArea(lessonButtons[num]);
		}
		else
		{
			SelectArea(selectedButton);
		}
		background.ShowCommonBackground();
		screenEffectView.EndEffect();
		HideCharacters(selectedButton.QuestArea.UserCards);
		HideCardInfos();
		jewelAnimation.HidePointLabels();
		QuestUtil.ArrangeCards(questAreas, userCurrentQuest, allUserCards);
		luck.UpdateView(userCurrentQuest.Luck);
		feverGauge.UpdateView(Service<UserService>.SharedInstance.User.FeverPoint, QuestConstants.MaxFeverPoint);
		timeTable.SetDefaultDay(userCurrentQuest.RemainingDays);
		if (updateLiveButton)
		{
			liveButton.UpdateView(raidLiveExist);
		}
		miniCharacterService.PlayIdleMotion(allUserCards);
	}

	/// <summary>
	/// Resumes from a select response passed in as a parameter. Raid live state comes from that
	/// response, and the live button is left for CheckLive to update. After a 0.5 s black fade-out
	/// it runs CheckLive, then PrepareLesson, then CheckTutorial.
	/// </summary>
	private void StartFromAreaSelectResponse()
	{
		startView.Hide();
		raidLive = questAreaSelectResponse.RaidLive;
		raidLiveExist = questAreaSelectResponse.RaidLiveExist;
		InitializeView(updateLiveButton: false);
		jewelPanel.Initialize(userCurrentQuest.JewelsCountMap);
		BlackCoverView blackCoverView = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
		blackCoverView.FadeOut(0.5f, delegate
		{
			blackCoverView.Close();
			CheckLive(questAreaSelectResponse, delegate
			{
				PrepareLesson(delegate
				{
					CheckTutorial(questAreaSelectResponse);
				});
			});
		});
	}

	/// <summary>
	/// Same fade-in start as StartFromAreaSelectResponse, but without the live and tutorial checks.
	/// </summary>
	private void StartFromBattle()
	{
		startView.Hide();
		InitializeView();
		jewelPanel.Initialize(userCurrentQuest.JewelsCountMap);
		BlackCoverView blackCoverView = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
		blackCoverView.FadeOut(0.5f, delegate
		{
			blackCoverView.Close();
			PrepareLesson();
		});
	}

	/// <summary>
	/// Both hide helpers disable the touch handler, so the buttons take no input while hidden. This
	/// variant calls HideForce on each button instead of Hide.
	/// </summary>
	private void HideButtonsForce()
	{
		using (List<QuestLessonButton>.Enumerator enumerator = lessonButtons.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				enumerator.Current.HideForce();
			}
		}
		lessonButtonTouchHandler.IsEnabled = false;
	}

	private void HideButtons()
	{
		using (List<QuestLessonButton>.Enumerator enumerator = lessonButtons.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				enumerator.Current.Hide();
			}
		}
		lessonButtonTouchHandler.IsEnabled = false;
	}

	/// <summary>
	/// The touch handler is re-enabled only after ButtonMoveTime has passed, so taps during the
	/// button movement are ignored. completion runs right after the handler is enabled.
	/// </summary>
	private void ShowButtons(Action completion)
	{
		using (List<QuestLessonButton>.Enumerator enumerator = lessonButtons.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				enumerator.Current.Show();
			}
		}
		ActionChainManager actionChainManager = ActionChainManager.Create(base.gameObject);
		actionChainManager.Wait(QuestLessonButton.ButtonMoveTime);
		actionChainManager.Add(delegate
		{
			lessonButtonTouchHandler.IsEnabled = true;
			completion();
		});
		actionChainManager.Execute();
	}

	/// <summary>
	/// Creates one button per area, centred on the parent: x = Width * (i - (n - 1) / 2). For n = 5
	/// that gives -2W, -W, 0, W, 2W. With n = 4 the buttons sit at half-width offsets around 0. y
	/// is raised by 10 on safe-area devices.
	/// </summary>
	private void InitializeLessonButtons()
	{
		int num = 0;
		lessonButtons = new List<QuestLessonButton>();
		using (List<QuestArea>.Enumerator enumerator = questAreas.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				QuestArea current = enumerator.Current;
				QuestLessonButton component = GameObjectUtil.CreateGameObject(lessonButtonPrefab.gameObject, lessonButtonsParent).GetComponent<QuestLessonButton>();
				float num2 = 0f;
				if (DeviceUtil.IsSafeAreaDevice())
				{
					num2 += 10f;
				}
				component.transform.localPosition = new Vector3((float)QuestLessonButton.Width * ((float)num - 0.5f * (float)(questAreas.Count - 1)), num2);
				component.Initialize(userCurrentQuest, current, num, assetMap, uiAnimationAsset, lessonButtonSsMotionView);
				lessonButtons.Add(component);
				num++;
			}
		}
		// The touch handler routes taps and selections to the two handlers above.
		lessonButtonTouchHandler.Initialize(lessonButtons, OnClickLessonButton, OnSelectLessonButton);
		int num3 = Math.Min(defaultSelectedButtonIndex, lessonButtons.Count - 1);
		if (prevSelectedAreaIndex.HasValue)
		{
			num3 = prevSelectedAreaIndex.Value;
		}
		SelectArea(lessonButtons[num3]);
	}

	/// <summary>
	/// Unselects every button before selecting one, so exactly one is selected. It then redraws
	/// that area's background, effect, characters and card infos. selectedButton is assigned last.
	/// </summary>
	private void SelectArea(QuestLessonButton button)
	{
		for (int i = 0; i < lessonButtons.Count; i++)
		{
			lessonButtons[i].UnSelect();
		}
		button.Select();
		background.ChangeBackground(button.QuestArea, assetMap);
		SetScreenEffect(button.QuestArea.ScreenEffectKey);
		ShowCharacters(button.QuestArea.UserCards);
		HideCardInfos();
		ShowCardInfos(button.QuestArea.UserCards, button.QuestArea.MainLessonType);
		selectedButton = button;
	}

	private void SetScreenEffect(string effectKey)
	{
		// A null or empty key maps to ScreenEffectKey.None, so SetEffect always receives a key.
		string text = effectKey;
		if (string.IsNullOrEmpty(text))
		{
			text = ScreenEffectView.ScreenEffectKey.None;
		}
		screenEffectView.SetEffect(text);
	}

	private void ShowCharacters(List<UserCard> userCards)
	{
		miniCharacterService.ShowCharacters(userCards);
		miniCharacterService.PlayIdleMotion(userCards);
	}

	private void HideCharacters(List<UserCard> userCards)
	{
		miniCharacterService.HideCharacters(userCards);
	}

	private void HideCardInfos()
	{
		cardInfoView.HideCardInfos();
	}

	/// <summary>
	/// Cards without an entry in CardIdInfoMap get no info panel. Each panel gets its trust value
	/// from the map and its position from the mini character service relative to the area's cards.
	/// </summary>
	private void ShowCardInfos(List<UserCard> userCards, QuestArea.LessonType mainLessonType)
	{
		foreach (UserCard userCard in userCards)
		{
			if (userCurrentQuest.CardIdInfoMap.ContainsKey(userCard.CardId))
			{
				cardInfoView.ShowCardInfo(userCard, mainLessonType, userCurrentQuest.CardIdInfoMap[userCard.CardId].Trust, miniCharacterService.CharacterPosition(userCard, userCards));
			}
		}
	}

	private void SendAreaSelectRequest(QuestArea area, bool isRetryOnNetworkError = false, Action<ServerResponse> completion = null)
	{
		// The day sent is the current day, read before the response replaces userCurrentQuest.
		QuestAreaSelectRequest request = new QuestAreaSelectRequest(area.Id, userCurrentQuest.Day);
		CommunicateServer(request, Loading.LoadingViewType.Mini, delegate(ServerResponse _response)
		{
			// Stores the response and the new day state before anything else runs, so the rest of
			// the lesson flow reads the new values. Buttons and footer are hidden while the lesson
			// plays.
			QuestAreaSelectResponse selectResponse = _response as QuestAreaSelectResponse;
			questAreaSelectResponse = selectResponse;
			userCurrentQuest = selectResponse.UserCurrentQuest;
			raidLive = selectResponse.RaidLive;
			raidLiveExist = selectResponse.RaidLiveExist;
			HideButtons();
			footerMessage.Hide();
			jewelPanel.UpdateViewWithoutDroppedJewels(userCurrentQuest.Day, userCurrentQuest.JewelsCountMap, userCurrentQuest.ChainCountJewelsMaps);
			dropMaterialCount.UpdateDay(userCurrentQuest.Day);
			StartLesson(area, selectResponse);
			completion?.Invoke(_response);
		}, isRetryOnNetworkError);
	}

	/// <summary>
	/// Plays one submitted lesson. The lesson name is shown only when there are actions. The
	/// material counter stays hidden for birthday quests or when there are no display types. All
	/// messagePanel callbacks are assigned before StartActions so every action can reach them.
	/// </summary>
	private void StartLesson(QuestArea area, QuestAreaSelectResponse response)
	{
		if (userCurrentQuest.LessonActions.Count > 0)
		{
			lessonName.Show(area.MainLessonType, area.MainLessonName, DoShowFever(userCurrentQuest.LessonActions));
		}
		UIUtil.TrySetActive(dropMaterialCount, isVisible: false);
		if (!questAreaListResponse.IsBirthdayQuest && !ListUtil.IsNullOrEmpty(userCurrentQuest.DisplayMaterialTypeIds))
		{
			UIUtil.TrySetActive(dropMaterialCount, isVisible: true);
			dropMaterialCount.UpdateSprite(userCurrentQuest.MaterialGroupKey, userCurrentQuest.DisplayMaterialTypeIds);
		}
		messagePanel.StartCharacterMotion = delegate
		{
			// _chainCount is 1-based. A chain count of 2 reads ChainCountJewelsMaps[1]. Materials
			// drop only when both material lists have an entry at that index; the counter is
			// updated after the drop motion finishes.
			miniCharacterService.PlayMotions(area.UserCards, area.MainLessonType, userCurrentQuest.LessonChainCount, delegate(int _chainCount)
			{
				List<Vector3> characterPositions = miniCharacterService.CharacterPositions(area.UserCards);
				Dictionary<Jewel.Type, int> jewelsCountMap = userCurrentQuest.ChainCountJewelsMaps[_chainCount - 1];
				jewelAnimation.StartJewelAnimation(userCurrentQuest.Day, characterPositions, jewelsCountMap);
				if (ListUtil.IsIndexInside(userCurrentQuest.ChainCountMaterialsMaps, _chainCount - 1) && userCurrentQuest.ChainCountCurrentMaterialsMaps.Count > _chainCount - 1)
				{
					MaterialsMap materialsMap = userCurrentQuest.ChainCountMaterialsMaps[_chainCount - 1];
					MaterialsMap currentMaterialsMap = userCurrentQuest.ChainCountCurrentMaterialsMaps[_chainCount - 1];
					dropMaterialAnimation.PlayDropMotion(userCurrentQuest.Day, characterPositions, userCurrentQuest.MaterialGroupKey, materialsMap, userCurrentQuest.DisplayMaterialTypeIds, delegate
					{
						dropMaterialCount.UpdateCount(userCurrentQuest.Day, currentMaterialsMap, userCurrentQuest.DisplayMaterialTypeIds);
					});
				}
			});
		};
		messagePanel.StartFever = delegate(Action _completion)
		{
			feverEffector.PlayFeverStartEffect(delegate
			{
				feverGauge.StartFever();
				_completion();
			});
		};
		messagePanel.UpdateFeverPoint = delegate
		{
			feverGauge.UpdateView(Service<UserService>.SharedInstance.User.FeverPoint, QuestConstants.MaxFeverPoint);
		};
		messagePanel.UpdateTrust = delegate
		{
			cardInfoView.UpdateTrustGauges(area.UserCards, userCurrentQuest.CardIdInfoMap);
		};
		messagePanel.FinishFever = delegate(Action _completion)
		{
			feverEffector.PlayFeverFinishEffect(delegate
			{
				feverGauge.FinishFever();
				_completion();
			});
		};
		// After all actions finish it runs CheckEvent, then CheckLive, then resets the view and
		// prepares the next lesson. Each step continues only through its callback, so a step that
		// switches controllers ends the chain.
		messagePanel.StartActions(userCurrentQuest.LessonActions, delegate
		{
			lessonName.Hide();
			miniCharacterService.PlayIdleMotion(area.UserCards);
			CheckEvent(response, area, delegate
			{
				CheckLive(response, delegate
				{
					InitializeView();
					jewelPanel.ApplyRamainingDroppedJewels(userCurrentQuest.ChainCountJewelsMaps);
					if (!ListUtil.IsNullOrEmpty(userCurrentQuest.ChainCountMaterialsMaps))
					{
						// Shows the next day, Day + 1, with the last entry of the current
						// materials list. For example, with 3 chains it uses index 2.
						dropMaterialCount.UpdateDay(userCurrentQuest.Day + 1);
						dropMaterialCount.UpdateCount(userCurrentQuest.Day + 1, userCurrentQuest.ChainCountCurrentMaterialsMaps[userCurrentQuest.ChainCountCurrentMaterialsMaps.Count - 1], userCurrentQuest.DisplayMaterialTypeIds);
					}
					PrepareLesson(delegate
					{
						CheckTutorial(response);
					});
				});
			});
		});
	}

	private bool IsFeverNow()
	{
		// Fever is on when the points reach or exceed QuestConstants.MaxFeverPoint.
		return Service<UserService>.SharedInstance.User.FeverPoint >= QuestConstants.MaxFeverPoint;
	}

	/// <summary>
	/// True only when fever is already on and no FeverStart action is in this lesson. When fever
	/// starts during the lesson, it is handled by messagePanel.StartFever instead.
	/// </summary>
	private bool DoShowFever(List<QuestLessonAction> lessonActions)
	{
		if (!IsFeverNow())
		{
			return false;
		}
		foreach (QuestLessonAction lessonAction in lessonActions)
		{
			if (lessonAction.Type == QuestLessonAction.LessonActionType.FeverStart)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// With no event it continues at once. With an event it plays the sound and the attention
	/// effect, then switches to the event controller. completion is not called on that path, so
	/// CheckLive and PrepareLesson do not run.
	/// </summary>
	private void CheckEvent(QuestAreaSelectResponse response, QuestArea area, Action completion)
	{
		if (response.QuestEvent == null)
		{
			completion();
			return;
		}
		CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RoadFill);
		PlayAttensionEffect(response, area, delegate
		{
			StartEvent(response);
		});
	}

	/// <summary>
	/// Does nothing once the tutorial is finished. Otherwise it runs at most one step: the first
	/// unpassed step whose day matches. Day 8 has two steps, and QuestFree runs only after
	/// QuestEventNormal is passed. Tap-guide steps point at button 0 or 3 and send the tap through
	/// OnClickTutorialLessonButton, which closes the guide once the select response is handled.
	/// </summary>
	private void CheckTutorial(QuestAreaSelectResponse response)
	{
		if (TutorialConductor.IsTutorialFinished())
		{
			return;
		}
		if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLesson1) && response.UserCurrentQuest.Day == 3)
		{
			TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestLesson1).Subscribe();
		}
		else if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLesson2) && response.UserCurrentQuest.Day == 5)
		{
			TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestLesson2).SelectMany((UniRx.Unit _) => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest1_3)).Subscribe();
		}
		else if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestEventNormal) && response.UserCurrentQuest.Day == 8)
		{
			QuestLessonButton lessonButton = lessonButtons[0];
			TutorialConductor.ViewTapGuide(lessonButton, delegate(TutorialTapGuideView _view)
			{
				OnClickTutorialLessonButton(lessonButton, delegate
				{
					_view.Close();
				});
			});
		}
		else if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestFree) && response.UserCurrentQuest.Day == 8)
		{
			TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestFree).SelectMany((UniRx.Unit _) => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest1_4)).Subscribe();
		}
		else if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestEventTouch) && response.UserCurrentQuest.Day == 13)
		{
			QuestLessonButton lessonButton = lessonButtons[3];
			TutorialConductor.ViewTapGuide(lessonButton, delegate(TutorialTapGuideView _view)
			{
				OnClickTutorialLessonButton(lessonButton, delegate
				{
					_view.Close();
				});
			});
		}
		else if (!TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestEventCourse1) && response.UserCurrentQuest.Day == 15)
		{
			QuestLessonButton lessonButton = lessonButtons[0];
			TutorialConductor.ViewTapGuide(lessonButton, delegate(TutorialTapGuideView _view)
			{
				OnClickTutorialLessonButton(lessonButton, delegate
				{
					_view.Close();
				});
			});
		}
	}

	/// <summary>
	/// Plays the effect only when the event card exists and is among the chosen area's cards;
	/// otherwise it completes immediately.
	/// </summary>
	private void PlayAttensionEffect(QuestAreaSelectResponse response, QuestArea area, Action completion)
	{
		UserCard eventUserCard = GetEventUserCard(response.QuestEvent);
		if (eventUserCard == null || area.UserCards.Find((UserCard userCard) => userCard.CardId == eventUserCard.CardId) == null)
		{
			completion();
			return;
		}
		Vector3 pos = miniCharacterService.CharacterPosition(eventUserCard, area.UserCards);
		miniCharacterEffector.PlayAttensionEffect(uiAnimationAsset, pos, delegate
		{
			completion();
		});
	}

	/// <summary>
	/// Character events match on CharacterId, other events on Summary.CardId. It returns the first
	/// match in allUserCards order, or null when there is none.
	/// </summary>
	private UserCard GetEventUserCard(QuestEvent questEvent)
	{
		if (questEvent.IsCharacterEvent)
		{
			foreach (UserCard allUserCard in allUserCards)
			{
				if (allUserCard.CharacterId == questEvent.CharacterId)
				{
					return allUserCard;
				}
			}
		}
		else
		{
			foreach (UserCard allUserCard2 in allUserCards)
			{
				if (allUserCard2.CardId == questEvent.Summary.CardId)
				{
					return allUserCard2;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Presents a PlainView, waits 0.5 s, fades black in over 0.5 s, then loads
	/// QuestEventController additively. The event controller receives the cards, asset map, both
	/// responses and the selected button index, plus a flag to keep stopped audio assets.
	/// </summary>
	private void StartEvent(QuestAreaSelectResponse response)
	{
		PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.UILayerL10, isNavigation: false, isEnableTouchCloseButton: false);
		ActionChainManager actionChainManager = ActionChainManager.Create(base.gameObject);
		actionChainManager.Wait(0.5f);
		actionChainManager.Add(delegate
		{
			BlackCoverView black = PresentModalView<BlackCoverView>(BlackCoverView.Prefab);
			black.FadeIn(0.5f, delegate
			{
				ControllerParameter parameter = new ControllerParameter
				{
					{
						QuestEventController.ParameterKey.AllUserCard,
						allUserCards
					},
					{
						QuestEventController.ParameterKey.UserCard,
						GetEventUserCard(response.QuestEvent)
					},
					{
						QuestEventController.ParameterKey.AssetDictionary,
						assetMap
					},
					{
						QuestEventController.ParameterKey.QuestAreaSelectResponse,
						response
					},
					{
						QuestEventController.ParameterKey.QuestAreaListResponse,
						questAreaListResponse
					},
					{
						QuestEventController.ParameterKey.QuestSelectedAreaIndex,
						selectedButton.Index
					},
					{
						AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets,
						true
					}
				};
				AppApplication.SwitchController<QuestEventController>(parameter, delegate
				{
				}, isAdditiveLoad: true);
			});
		}).Execute();
	}

	/// <summary>
	/// With no raid live it updates the live button and goes on to CheckNextController. Otherwise
	/// the live view gets three callbacks. The first stores IsAccepted and continues the chain. The
	/// second switches to LiveDetailController using the raidLive field, which both callers set
	/// from this response before calling. The third only re-runs InitializeView.
	/// </summary>
	private void CheckLive(QuestAreaSelectResponse response, Action completion)
	{
		if (response.RaidLive == null)
		{
			liveButton.UpdateView(raidLiveExist);
			CheckNextController(response, completion);
			return;
		}
		QuestLiveView questLiveView = PresentModalView<QuestLiveView>(QuestLiveView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
		questLiveView.Initialize(response.RaidLive, response.AssetDictionary, delegate
		{
			raidLiveExist = questLiveView.IsAccepted;
			liveButton.UpdateView(raidLiveExist);
			questLiveView.Close();
			CheckNextController(response, completion);
		}, delegate
		{
			questLiveView.Close();
			ControllerParameter controllerParameter = new ControllerParameter();
			controllerParameter.Add(LiveDetailController.ParameterKey.RaidLiveId, raidLive.Id);
			controllerParameter.BackKeyAction = delegate
			{
				AppApplication.SwitchController<MyPageController>();
			};
			AppApplication.SwitchController<LiveDetailController>(controllerParameter);
		}, delegate
		{
			InitializeView(updateLiveButton: false);
		});
	}

	/// <summary>
	/// Compares the response's AppControllerName with controller type names. A battle name leads to
	/// QuestBattleAreaController with the selected button index. Only when neither name matches
	/// does completion run, so the lesson loop continues only in that case.
	/// </summary>
	private void CheckNextController(QuestAreaSelectResponse response, Action completion)
	{
		if (response.AppControllerName == typeof(QuestResultController).Name)
		{
			AppApplication.SwitchController<QuestResultController>(null, isAdditiveLoad: true);
		}
		else if (response.AppControllerName == typeof(QuestBattleController).Name)
		{
			AppApplication.SwitchController<QuestBattleAreaController>(new ControllerParameter
			{
				{
					QuestBattleAreaController.ParameterKey.QuestSelectedAreaIndex,
					selectedButton.Index
				}
			}, isAdditiveLoad: true);
		}
		else
		{
			completion();
		}
	}
}
