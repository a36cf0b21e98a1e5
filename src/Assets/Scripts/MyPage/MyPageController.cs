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
	private GreetingButton greetingButton;

	[SerializeField]
	private MyPageEventView eventView;

	[SerializeField]
	private MyPageModeHandler modeHandler;

	[SerializeField]
	private RoomCharacterHelper firstCharacterHelper;

	[SerializeField]
	private RoomCharacterHelper secondCharacterHelper;

	private MyPageResponse response;
	private Dictionary<string, Asset> assetDictionary;
	private UserService.UserDelegate receiveUserAction;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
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
			if (response.Background != null)
			{
				UIUtil.TrySetTexture(backgroundTexture, assetDictionary, response.Background.TimeTypeTextureAssetCode(response.BackgroundTimeType));
			}

			// ルームのキャラクター
			if (response.FirstCharacterSettings.Character == null || response.FirstCharacterSettings.Costume == null)
			{
				_completion();
				return;
			}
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

		receiveUserAction = _user => UpdateUserInfo();
		Service<UserService>.SharedInstance.OnReceiveUser += receiveUserAction;
		UpdateUserInfo();

		presentButton.Initialize(response.PresentsCount, null);
		infoButton.Initialize(response.IncludeUnreadInfo);
		campaignListButton.Initialize(response.Campaigns, response.CampaignListLastOpenedAt, assetDictionary, OnClickCampaign);
		greetingButton.Initialize(response.GreetingAvailable, OnClickGreeting);
		greetingButton.ChangeTexture(response.GreetingButtonAssetCode, assetDictionary);
		if (response.UserRookieMission != null)
		{
			eventView.Initialize(response.UserRookieMission);
			eventView.OnClickRookieMission = OnClickRookieMission;
		}

		// モーダル表示中は放置ボイスを止める
		presentButton.OnOpen = infoButton.OnOpen = campaignListButton.OnOpen = firstCharacterHelper.DisableNoTouchVoice;
		presentButton.OnClose = infoButton.OnClose = campaignListButton.OnClose = firstCharacterHelper.EnableNoTouchVoice;

		modeHandler.Initialize(firstCharacterHelper, secondCharacterHelper);
		firstCharacterHelper.Show(() =>
		{
			firstCharacterHelper.Talk(true, true);
			firstCharacterHelper.EnableNoTouchVoice();
			modeHandler.LoadSecondCharacter(response.SecondCharacterSettings, assetDictionary, null);
		});
		ShowUnlockedStory();
		StartCharacterBirthdays(0);
	}

	/// <summary>
	/// 新しく解放されたストーリーを知らせる (その場で読める)
	/// </summary>
	private void ShowUnlockedStory()
	{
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
		if (receiveUserAction != null && SingletonGameObject<UserService>.IsExists)
		{
			Service<UserService>.SharedInstance.OnReceiveUser -= receiveUserAction;
		}
	}

	public override void PlayBGM()
	{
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
		var user = Service<UserService>.SharedInstance.User;
		if (user == null)
		{
			return;
		}
		UIUtil.TrySetText(userName, user.Name);
		UIUtil.TrySetText(userLevel, user.Level.ToString());
		UIUtil.TrySetText(userAp, string.Format("{0}/{1}", user.ComputeCurrentAp(), user.MaxAp));
	}

	private void OnClickCampaign(Campaign campaign)
	{
		if (!string.IsNullOrEmpty(campaign.ControllerName))
		{
			var parameter = new ControllerParameter(campaign.ControllerParams);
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
		parameter.Add(GreetingController.ParameterKey.CharacterId, response.CurrentCharacter.Id);
		AppApplication.SwitchController<GreetingController>(parameter, true, Loading.LoadingViewType.Mini);
	}

	/// <summary>
	/// 誕生日のキャラクターごとに誕生日ボーナスを見せ、最後に誕生日の画面へ (挨拶できる日は挨拶から3年目の誕生日へ)
	/// </summary>
	private void StartCharacterBirthdays(int index)
	{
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
			AppApplication.SwitchController<GreetingController>(new ControllerParameter { { GreetingController.ParameterKey.IsBirthday, true }, { GreetingController.ParameterKey.CharacterId, birthdays[0].CharacterId } });
		}
		else if (index > 0)
		{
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
