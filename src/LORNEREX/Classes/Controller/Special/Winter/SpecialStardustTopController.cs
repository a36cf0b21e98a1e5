/*
 * Top page of a collaboration event, with a gift badge, an optional BGM trial button and buttons
 * to the present list and a character list. onWillAppear fetches the event by the id in the
 * parameter. onAppear sets up the BGM trial once. UpdateView runs on appear and after each Reload:
 * it rebinds the event, recounts the badge and opens the unlock-story modal when the response
 * carries UnlockedStory. Finishing that modal calls Reload, which requests the event again by the
 * id in the current response.
 */
using System;
using GameKit;
using UnityEngine;

/// <summary>
/// ミッション
/// </summary>
public class SpecialStardustTopController : AppPrefabController
{
    /// <summary>
    /// コントローラパラメータキー
    /// </summary>
    public class ParameterKey
    {
        /// <summary>
        /// onWillAppear reads the event id under this key, and OnClickShowMissionList adds it under
        /// the same key for the present list.
        /// </summary>
        public static readonly string CollaboEventId = "CollaboEventId";
    }

    [SerializeField]    private CollaboEventViewModel  viewModel;      // コラボイベントView
    [SerializeField]    private IconBadge              iconBadge;      // ギフト受取数表示バッジ
    [SerializeField]    private BgmTrialPlayButton bgmTrialPlayButton;          // BGM試聴再生ボタン

    private CollaboEventResponse response;

    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Special"; } }
    public static string PrefabName    { get { return "SpecialStardustTopController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        int collaboEventId = controllerParameter.GetValue<int>(SpecialStardustTopController.ParameterKey.CollaboEventId);
        CollaboEventRequest request = new CollaboEventRequest(collaboEventId);
        CommunicateServerOnWillAppear(request, onSuccess: (ServerResponse _response) =>
        {
            response = _response as CollaboEventResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, switchCompletion: completion);
    }

    public override void onAppear()
    {
        // BGM設定
        UIUtil.TrySetActive(bgmTrialPlayButton, false);
        // The button was hidden just above and is only shown again when the response has a Bgm.
        if (response.Bgm != null)
        {
            UIUtil.TrySetActive(bgmTrialPlayButton, true);
            // Trial playback uses a BgmTrialPlayer on this GameObject. The play callback reads the
            // response field when it is clicked, so it uses the latest response.
            BgmTrialPlayer player = ComponentUtil.GetComponent<BgmTrialPlayer>(gameObject);
            bgmTrialPlayButton.Initialize(
                response.Bgm,
                (Bgm _bgm) => { player.PlayTrial(_bgm, response.AssetDictionary); },
                (Bgm _bgm) => { player.StopTrial(_bgm); }
            );
        }

        UpdateView();
    }
    #endregion Override

    /// <summary>
    /// ビューのリロード
    /// </summary>
    private void Reload()
    {
        // The id comes from the current response, so Reload needs onWillAppear to have stored one.
        CollaboEventRequest request = new CollaboEventRequest(response.CollaboEvent.Id);
        CommunicateServer(request, (ServerResponse _response) =>
        {
            response = _response as CollaboEventResponse;
            UpdateView();
        });
    }

    /// <summary>
    /// 開放ストーリー表示View
    /// </summary>
    private void ShowUnlockStoryView(Story story)
    {
        UnlockStoryView view = PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab);
        view.SetMainStory(story.Chapter, story, false);
        view.PlayAnimation();
        view.OnStoryComplete = () =>
        {
            Reload();
        };
    }


    /// <summary>
    /// ビュー更新
    /// </summary>
    private void UpdateView()
    {
        viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);
        UpdatePresentButton();

        if (response.UnlockedStory != null)
        {
            ShowUnlockStoryView(response.UnlockedStory);
        }
    }

    /// <summary>
    /// 「ギフト」ボタン更新
    /// </summary>
    private void UpdatePresentButton()
    {
        // ギフト受取可能数+未読ストーリー件数をバッジ表示
        int badgeCnt = response.CollaboEventUser.ReceivablePresentCount;
        // Badge count is receivable presents plus unread released stories. Example: 2 receivable
        // presents and 3 stories, 1 of them unread, gives 3. The loop reads
        // UserReleasedPresentStories without a null check, so the list must be present.
        foreach (UserReleasedStory userReleasedStory in response.UserReleasedPresentStories)
        {
            if (!userReleasedStory.Readed)
            {
                badgeCnt++;
            }
        }
        // A count of zero clears the badge text instead of showing 0.
        if (badgeCnt > 0)
        {
            iconBadge.Text = badgeCnt.ToString();
        }
        else
        {
            iconBadge.Text = string.Empty;
        }
    }

    public void OnClickShowMissionList()
    {
        ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction(null);
        // The event id from the response is forwarded so the present list can fetch the same
        // event.
        controllerParameter.Add(SpecialStardustTopController.ParameterKey.CollaboEventId, response.CollaboEvent.Id);
        AppApplication.SwitchController<SpecialStardustPresentListController>(controllerParameter);
    }

    /// <summary>
    /// [OB] ボタン押下
    /// </summary>
    public void OnClickOBCharacters()
    {
        ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction(null);
        // Only YearTypeId is set on an otherwise default Character, which is passed as the
        // selection.
        Character selectedCharacter = new Character();
        selectedCharacter.YearTypeId = 4;
        controllerParameter.Add(CharacterListController.ParameterKey.Character, selectedCharacter);
        AppApplication.SwitchController<CharacterListController>(controllerParameter);
    }
}
