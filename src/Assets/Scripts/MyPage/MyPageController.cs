/*
 * Home screen controller. onWillAppear runs a chain that fetches MyPageResponse, stores it with
 * its asset dictionary, sets the background and loads the first room character, and only then
 * reports the transition complete. onAppear relies on those stored fields: it subscribes to user
 * updates, initializes the buttons and campaign views, shows the character and starts
 * PlayLoginEvents, a second chain of login popups and overlays that may end by switching to
 * another screen. Most members read response, so they must not run before the first chain step has
 * stored it, and OnDisappear removes the user subscription.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// マイページ(ホーム画面)
/// ユーザー情報、プレゼント・お知らせ・キャンペーンのボタン、ルームのキャラクターを表示する
/// </summary>
public class MyPageController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string FromQuest = "FromQuest";
	}

	public static string PrefabDirPath
	{
		get { return "Prefabs/MyPage"; }
	}

	public static string PrefabName
	{
		get { return "MyPageController"; }
	}

	protected override string BGMAssetCode
	{
		get { return PreloadAssetCodes.BGMMain; }
	}

	public override bool IsFullScreen
	{
		get { return true; }
	}

	[SerializeField]
	private UILabel userName;

	[SerializeField]
	private UILabel userLevel;

	[SerializeField]
	private UILabel userAp;

	[SerializeField]
	private PresentButton presentButton;

	[SerializeField]
	private InfoButton infoButton;

	[SerializeField]
	private CampaignListButton campaignListButton;

	[SerializeField]
	private CampaignScrollView campaignScrollView;

	[SerializeField]
	private GreetingButton greetingButton;

	[SerializeField]
	private MyPageEventView eventView;

	[SerializeField]
	private MyPageModeHandler modeHandler;

	[SerializeField]
	private RoomCharacterHelper firstCharacterHelper;

	[SerializeField]
	private RoomCharacterHelper secondCharacterHelper;

	[SerializeField]
	private ScreenEffectView screenEffectViewPrefab;

	/// <summary>
	/// Stored by the first onWillAppear step and read by nearly every other member.
	/// </summary>
	private MyPageResponse response;
	/// <summary>
	/// Falls back to an empty dictionary, so it is non-null once the response has arrived.
	/// </summary>
	private Dictionary<string, Asset> assetDictionary;
	/// <summary>
	/// Kept so that OnDisappear can remove the same delegate instance that onAppear added.
	/// </summary>
	private UserService.UserDelegate receiveUserAction;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// Steps run in the order added; the ones that take a completion wait until it is called.
		var actionChainManager = ActionChainManager.Create(gameObject);

		actionChainManager.Add(_completion =>
		{
			CommunicateServerOnWillAppear(new MyPageRequest(), _response =>
			{
				response = _response as MyPageResponse;
				assetDictionary = response.AssetDictionary ?? new Dictionary<string, Asset>();
				_completion();
			}, completion);
		});

		actionChainManager.Add(_completion =>
		{
			// The background texture is chosen by the response's time type and is only set when a
			// background is sent.
			if (response.Background != null)
			{
				UIUtil.TrySetTexture(backgroundTexture, assetDictionary, response.Background.TimeTypeTextureAssetCode(response.BackgroundTimeType));
			}

			// ルームのキャラクター
			if (response.FirstCharacterSettings.Character == null || response.FirstCharacterSettings.Costume == null)
			{
				// Without both a character and a costume there is nothing to load, so the chain
				// moves on at once.
				_completion();
				return;
			}
			// Load receives the chain completion, so the transition is not reported complete until
			// the character assets have loaded.
			firstCharacterHelper.Load(response.FirstCharacterSettings, assetDictionary, _completion);
		});

		actionChainManager.Add(() =>
		{
			completion(ControllerTransitionStatus.Completed);
		});

		actionChainManager.Execute();
	}

	public override void onAppear()
	{
		// ホーム画面なので戻る動作の履歴を消す(Backキーはアプリ終了確認になる)
		ClearTransitionHistory();

		// The user argument is ignored; UpdateUserInfo reads the current user from UserService
		// again.
		receiveUserAction = _user => UpdateUserInfo();
		Service<UserService>.SharedInstance.OnReceiveUser += receiveUserAction;
		// Called once directly so the labels are filled before any OnReceiveUser event arrives.
		UpdateUserInfo();

		presentButton.Initialize(response.PresentsCount, null);
		infoButton.Initialize(response.IncludeUnreadInfo);
		campaignListButton.Initialize(response.Campaigns, response.CampaignListLastOpenedAt, assetDictionary, OnClickCampaign);
		campaignScrollView.Initialize(response.UserRookieMission, OnClickRookieMission, response.Campaigns, response.PickupCampaignId, OnClickCampaign, assetDictionary);
		greetingButton.Initialize(response.GreetingAvailable, OnClickGreeting);
		greetingButton.ChangeTexture(response.GreetingButtonAssetCode, assetDictionary);
		// The event view is only set up when the response carries a rookie mission.
		if (response.UserRookieMission != null)
		{
			eventView.Initialize(response.UserRookieMission);
			eventView.OnClickRookieMission = OnClickRookieMission;
		}

		// モーダル表示中は放置ボイスを止める
		presentButton.OnOpen = infoButton.OnOpen = campaignListButton.OnOpen = firstCharacterHelper.DisableNoTouchVoice;
		// Chained assignment gives all three buttons the same close handler, pairing with the open
		// handlers above.
		presentButton.OnClose = infoButton.OnClose = campaignListButton.OnClose = firstCharacterHelper.EnableNoTouchVoice;

		ShowScreenEffect();
		// Initialized before Show so that the Show callback can ask it to load the second
		// character.
		modeHandler.Initialize(firstCharacterHelper, secondCharacterHelper);
		// Talking, the idle voice and loading the second character all start only after the first
		// character has finished showing.
		firstCharacterHelper.Show(() =>
		{
			firstCharacterHelper.Talk(true, true);
			firstCharacterHelper.EnableNoTouchVoice();
			modeHandler.LoadSecondCharacter(response.SecondCharacterSettings, assetDictionary, null);
		});

		// Started right after the Show call, not inside its callback, so the login popups do not
		// wait for the character to appear.
		PlayLoginEvents();
	}

	/// <summary>
	/// サーバーが指定した画面効果(雨など)をかける
	/// </summary>
	private void ShowScreenEffect()
	{
		// No effect key means no effect view is created.
		if (string.IsNullOrEmpty(response.ScreenEffectKey))
		{
			return;
		}
		// The effect view is created as a child of this controller's object.
		var screenEffectView = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
		screenEffectView.SetEffect(response.ScreenEffectKey);
	}

	/// <summary>
	/// その日のログインで届いたものを順に再生する
	/// </summary>
	private void PlayLoginEvents()
	{
		// Each step that takes a completion holds the chain until it is called;
		// ShowFinishedManagementResult does not call it when there are finished ids, so the
		// birthday step then does not run.
		var actionChain = ActionChainManager.Create(gameObject);
		actionChain.Add(PlayDailyLoginBonus);
		actionChain.Add(PlayLoginBonus);
		actionChain.Add(PlayLoginAttention);
		actionChain.Add(ShowUnlockedStory);
		actionChain.Add(ShowFinishedManagementResult);
		// 誕生日は最後 (誕生日の画面へ移る)
		actionChain.Add(() => StartCharacterBirthdays(0));
		actionChain.Execute();
	}

	// 終わった特訓があればその結果の画面へ
	private void ShowFinishedManagementResult(Action completion)
	{
		// An absent or empty id list lets the chain continue.
		if (response.FinishedManagementIds.IsNullOrEmpty())
		{
			completion();
			return;
		}
		// Only the first finished id is requested; on reply the page switches to the result screen
		// and completion is not called, which ends this chain.
		CommunicateServer(new ManagementResultRequest(response.FinishedManagementIds[0]), _response =>
		{
			var parameter = new ControllerParameter();
			parameter.Add(ManagementResultController.ParameterKey.ManagementResultResponse, _response);
			AppApplication.SwitchController<ManagementResultController>(parameter);
		});
	}

	/// <summary>
	/// デイリーログインボーナス(プレゼントボックスに届いたもの)、キャラクターのボイスつき
	/// </summary>
	private void PlayDailyLoginBonus(Action completion)
	{
		if (response.DailyLoginBonus == null)
		{
			completion();
			return;
		}
		// The idle voice stays off while the bonus modal is open and comes back in the close
		// handler.
		firstCharacterHelper.DisableNoTouchVoice();
		var dailyLoginBonusView = PresentModalView<DailyLoginBonusView>(DailyLoginBonusView.Prefab, LayerDefine.LayerDepth.ModalLayerL5);
		// The chain advances only when the modal closes, and this close handler is attached before
		// Initialize so it is in place before anything plays.
		dailyLoginBonusView.AddOnCloseDelegate(_layer =>
		{
			firstCharacterHelper.EnableNoTouchVoice();
			completion();
		});
		// The animation and the character's daily bonus voice start from Initialize's callback.
		dailyLoginBonusView.Initialize(response.DailyLoginBonus, () =>
		{
			dailyLoginBonusView.PlayAnimation();
			firstCharacterHelper.PlayVoice(response.CurrentCharacter.VoiceAssetCodeDailyLoginBonus, false);
		});
	}

	/// <summary>
	/// ログインボーナス、種類ごとの画面で演出を再生してボーナスを受け取る
	/// </summary>
	private void PlayLoginBonus(Action completion)
	{
		var userLoginBonus = response.UserLoginBonus;
		if (userLoginBonus == null)
		{
			completion();
			return;
		}
		// Story and Anniversary types get their own overlay controllers; every other type uses
		// LoginBonusController over a separate background view.
		switch (userLoginBonus.LoginBonus.LoginBonusTypeValue)
		{
			case LoginBonus.LoginBonusType.Story:
				// Play receives the finish action that removes the overlay.
				PlayOnTop<LoginBonusStoryTypeController>(new ControllerParameter {
					{LoginBonusStoryTypeController.ParameterKey.UserLoginBonus, userLoginBonus},
					{LoginBonusStoryTypeController.ParameterKey.Assets, assetDictionary},
					{LoginBonusStoryTypeController.ParameterKey.IsPlayAsHistory, false}
				}, (_controller, _finish) => _controller.Play(_finish), completion);
				break;
			case LoginBonus.LoginBonusType.Anniversary:
				// Here the finish action is stored in OnFinishReceivedAnimation instead of being
				// passed to a play call.
				PlayOnTop<LoginBonusAnniversaryTypeController>(new ControllerParameter {
					{LoginBonusAnniversaryTypeController.ParameterKey.UserLoginBonus, userLoginBonus},
					{LoginBonusAnniversaryTypeController.ParameterKey.AssetDictionary, assetDictionary},
					{LoginBonusAnniversaryTypeController.ParameterKey.IsPlayAsHistory, false},
					{LoginBonusAnniversaryTypeController.ParameterKey.AppMessage, response.AppMessage}
				}, (_controller, _finish) => _controller.OnFinishReceivedAnimation = _finish, completion);
				break;
			default:
				// The background view sits on its own layer depth and is closed just before the
				// finish action runs.
				var backgroundView = PresentModalView<LoginBonusBackgroundView>(LoginBonusBackgroundView.Prefab, LayerDefine.LayerDepth.SecondBackGroundLayerL1);
				backgroundView.Initialize();
				PlayOnTop<LoginBonusController>(new ControllerParameter {
					{LoginBonusController.ParameterKey.UserLoginBonus, userLoginBonus},
					{LoginBonusController.ParameterKey.AssetDictionary, assetDictionary},
					{LoginBonusController.ParameterKey.IsPlayAsHistory, false}
				}, (_controller, _finish) => _controller.StartLoginBonus(() =>
				{
					backgroundView.Close();
					_finish();
				}), completion);
				break;
		}
	}

	/// <summary>
	/// ログインアテンション: その日の演出とストーリーを再生してボーナスを受け取る
	/// </summary>
	private void PlayLoginAttention(Action completion)
	{
		if (response.LoginAttentionOneDay == null)
		{
			completion();
			return;
		}
		PlayOnTop<LoginAttentionPlayController>(new ControllerParameter {
			{LoginAttentionPlayController.ParameterKey.LoginAttentionOneDay, response.LoginAttentionOneDay},
			{LoginAttentionPlayController.ParameterKey.Assets, assetDictionary},
			{LoginAttentionPlayController.ParameterKey.IsPlayAsHistory, false}
		}, (_controller, _finish) => _controller.Play(_finish), completion);
	}

	/// <summary>
	/// 演出の画面をマイページの上に重ね、表示されてから再生して、終わったら外す
	/// </summary>
	private void PlayOnTop<T>(ControllerParameter parameter, Action<T, Action> play, Action completion) where T : class, IController
	{
		// Filled in by the AddController callback; the play step that reads it runs later in the
		// chain.
		T controller = null;
		// The idle voice is off for the whole time the overlay is on screen.
		firstCharacterHelper.DisableNoTouchVoice();
		var actionChain = ActionChainManager.Create(gameObject);
		actionChain.Add(_completion => AppApplication.AddController<T>(parameter, _controller =>
		{
			controller = _controller as T;
			_completion();
		}));
		// A 0.1 second pause separates adding the overlay from starting its play action.
		actionChain.Wait(0.1f);
		actionChain.Add(() => play(controller, () =>
		{
			// Finishing removes the overlay, turns the idle voice back on and restarts this page's
			// BGM before the caller's completion.
			AppApplication.RemoveController(controller);
			firstCharacterHelper.EnableNoTouchVoice();
			PlayBGM();
			completion();
		}));
		actionChain.Execute();
	}

	/// <summary>
	/// 新しく解放されたストーリーを知らせる (その場で読める)
	/// </summary>
	private void ShowUnlockedStory()
	{
		// With no unlocked story nothing is shown.
		if (response.UnlockedStory != null)
		{
			var unlockStoryView = PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab);
			unlockStoryView.SetMainStory(response.UnlockedStory.Chapter, response.UnlockedStory);
			unlockStoryView.PlayAnimation();
		}
	}

	public override void OnDisappear()
	{
		base.OnDisappear();
		// Removes the handler only if one was added and the UserService singleton still exists.
		if (receiveUserAction != null && SingletonGameObject<UserService>.IsExists)
		{
			Service<UserService>.SharedInstance.OnReceiveUser -= receiveUserAction;
		}
	}

	public override void PlayBGM()
	{
		// The null check on response lets this run before the page data has arrived; a room BGM
		// code takes precedence over the base BGM.
		if (response != null && response.Bgm != null && !string.IsNullOrEmpty(response.Bgm.BgmAssetCode))
		{
			// ルームのBGM
			CommonAudioPlayer.PlayBGM(response.Bgm.BgmAssetCode, 1f, true);
		}
		else
		{
			base.PlayBGM();
		}
	}

	/// <summary>
	/// お知らせボタンの未読表示を切り替える
	/// </summary>
	public void SetInfoButtonState(bool hasUnReadInfo)
	{
		infoButton.Initialize(hasUnReadInfo);
	}

	private void UpdateUserInfo()
	{
		// Does nothing until UserService has a user.
		var user = Service<UserService>.SharedInstance.User;
		if (user == null)
		{
			return;
		}
		UIUtil.TrySetText(userName, user.Name);
		UIUtil.TrySetText(userLevel, user.Level.ToString());
		// AP is shown as current over maximum, for example 35/60; the current value is computed at
		// call time, so it only changes when this runs again.
		UIUtil.TrySetText(userAp, string.Format("{0}/{1}", user.ComputeCurrentAp(), user.MaxAp));
	}

	private void OnClickCampaign(Campaign campaign)
	{
		// A controller name wins over a URL; with neither set the click does nothing.
		if (!string.IsNullOrEmpty(campaign.ControllerName))
		{
			var parameter = new ControllerParameter(campaign.ControllerParams);
			// The redirected screen gets a back-key action that switches back to this page.
			parameter.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
			AppApplication.Redirect(campaign.ControllerName, parameter);
		}
		else if (!string.IsNullOrEmpty(campaign.Url))
		{
			Service<BrowserService>.SharedInstance.OpenURL(campaign.Url, null, true);
		}
	}

	private void OnClickGreeting()
	{
		var parameter = new ControllerParameter();
		// The greeting opens for the response's current character, using the mini loading view.
		parameter.Add(GreetingController.ParameterKey.CharacterId, response.CurrentCharacter.Id);
		AppApplication.SwitchController<GreetingController>(parameter, true, Loading.LoadingViewType.Mini);
	}

	/// <summary>
	/// 誕生日のキャラクターごとに誕生日ボーナスを見せ、最後に誕生日の画面へ (挨拶できる日は挨拶から3年目の誕生日へ)
	/// </summary>
	private void StartCharacterBirthdays(int index)
	{
		// Walks the birthday list by recursion: each entry shows an overlay, and its finish
		// handler removes it and calls this with the next index. With two birthdays, indexes 0 and
		// 1 show overlays and index 2 switches screens using birthdays[0]; with none, index 0
		// matches no branch and the page stays.
		var birthdays = response.CharacterBirthdays;
		if (index < birthdays.Count)
		{
			AppApplication.AddController<CharacterBirthdayLoginBonusController>(new ControllerParameter
			{
				{ CharacterBirthdayLoginBonusController.ParameterKey.MyPageResponse, response },
				{ CharacterBirthdayLoginBonusController.ParameterKey.CharacterBirthday, birthdays[index] },
			}, _controller => ((CharacterBirthdayLoginBonusController)_controller).OnFinishReceivedAnimation = () =>
			{
				AppApplication.RemoveController(_controller);
				StartCharacterBirthdays(index + 1);
			});
		}
		else if (index > 0 && response.GreetingAvailable)
		{
			// With greetings available, the greeting screen opens in birthday mode for the first
			// birthday's character.
			AppApplication.SwitchController<GreetingController>(new ControllerParameter { { GreetingController.ParameterKey.IsBirthday, true }, { GreetingController.ParameterKey.CharacterId, birthdays[0].CharacterId } });
		}
		else if (index > 0)
		{
			// Otherwise the birthday screen opens for the first birthday's id.
			AppApplication.SwitchController<CharacterBirthdayController>(new ControllerParameter { { CharacterBirthdayController.ParameterKey.CharacterBirthdayId, birthdays[0].Id } });
		}
	}

	private void OnClickRookieMission()
	{
		AppApplication.SwitchController<RookieMissionListController>(CreateControllerParameterAddedReturnAction());
	}

	public void OnClickGround()
	{
		AppApplication.SwitchController<MapController>();
	}

	public void OnClickMenu()
	{
		PresentModalView<GlobalMenuView>(GlobalMenuView.Prefab, true);
	}
}
