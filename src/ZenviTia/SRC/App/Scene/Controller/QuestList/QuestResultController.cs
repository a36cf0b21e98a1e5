/*
 * Presents the results of a finished quest as a series of panels that slide in and out as the
 * player taps. onWillAppear fetches a QuestResultResponse, copies its fields, initializes every
 * panel, preloads the quest assets and background, and then completes. onAppear runs an
 * ActionChainManager chain in order: slide in and animate the result panel, slide in and animate
 * the jewel bonus, show an optional election-ticket modal, and enable the touch prompt.
 * OnTouchScreen then advances a state machine through the card, second card, mission and event
 * pages to a final switch to the next controller. The state field is shared by the chain callbacks
 * and the tap handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UniRx;
using UnityEngine;
using Uween;

public class QuestResultController : AppPrefabController
{
    /// <summary>
    /// Taps are acted on only in FirstPage, SecondPage, ThirdPage and Finished. InTransition is the
    /// field's default value and makes OnTouchScreen do nothing. The values are only compared,
    /// never used as numbers.
    /// </summary>
    private enum State
    {
        InTransition = 0,
        FirstPage = 1,
        SecondPage = 2,
        ThirdPage = 4,
        Finished = 5
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/QuestResult"; }
    }

    public static string PrefabName
    {
        get { return "QuestResultController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMSuccess; }
    }

    /// <summary>
    /// These come from the server response. An empty or null name sends the player to
    /// MyPageController instead.
    /// </summary>
    private string nextControllerName { get; set; }

    private IDictionary<string, object> nextControllerParams { get; set; }

    [SerializeField]
    private Transform slideRightPositionTransform;

    [SerializeField]
    private UILabel questName;

    [SerializeField]
    private GameObject touchScreenLabel;

    [SerializeField]
    private QuestResultPanel resultPanel;

    [SerializeField]
    private QuestResultJewelBonusPanel jewelBonusPanel;

    [SerializeField]
    private QuestResultCardPanel cardPanel;

    [SerializeField]
    private QuestResultMissionPanel missionPanel;

    [SerializeField]
    private QuestResultEventPanel eventPanel;

    private Dictionary<string, Asset> assetDictionary;

    private Quest quest;

    private UserQuest beforeUserQuest;

    private UserCurrentQuest userCurrentQuest;

    /// <summary>
    /// Duration of every slide, both in and out.
    /// </summary>
    private float panelSlideTime       = 0.5f;

    /// <summary>
    /// SlideOut tweens relative to the current position, so a panel moves 933 units left from
    /// wherever it is.
    /// </summary>
    private float panelSlideOutPositionX = -933.0f;

    /// <summary>
    /// Starts as InTransition, so taps are ignored until ApplyJewelBonus sets FirstPage.
    /// </summary>
    private State state;

    private User user;

    private int gotUserExp;

    private int gotProducePoint;

    private int jewelBonusProducePoint;

    private UserCard produceUserCard;

    private Unit unit;

    private List<QuestCardEventSummary> cardEventSummaries;

    private List<Present> missionPresents;

    private List<Present> eventPresents;

    private string campaignPresentViewTitle;

    private List<Present> campaignPresents;

    private GrowthTotalPoint growthTotalPoint;

    private List<int> nextLevelExps;

    private Present electionTicket;

    private Character questCharacter;

    private Dictionary<Jewel.Type, int> bonusJewelsCountMap;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var request = new QuestResultRequest();
        CommunicateServerOnWillAppear(request, (ServerResponse _response) => {
            var response = _response as QuestResultResponse;

            assetDictionary = response.AssetDictionary;
            user = Service<UserService>.SharedInstance.User;
            quest = response.Quest;
            questName.text = quest.Name;
            beforeUserQuest = response.BeforeUserQuest;
            userCurrentQuest = response.UserCurrentQuest;
            gotUserExp = response.GotUserExp;
            gotProducePoint = response.GotProducePoint;
            jewelBonusProducePoint = response.JewelBonusProducePoint;
            missionPresents = response.MissionPresents;
            eventPresents = response.EventPresents;
            unit = response.Unit;
            cardEventSummaries = response.CardEventSummaries;
            growthTotalPoint = response.GrowthTotalPoints;
            nextLevelExps = response.NextLevelExps;
            electionTicket = response.ElectionTicket;
            questCharacter = response.QuestCharacter;
            campaignPresentViewTitle = response.CampaignPresentViewTitle;
            campaignPresents = response.CampaignPresents;
            bonusJewelsCountMap = response.BonusJewelsCountMap;
            nextControllerName = response.AppControllerName;
            nextControllerParams = response.AppControllerParams;
            // Panels are initialized before the asset preload, so they are ready before the screen
            // appears.
            Initialize();

            var preloadAssetCodes = PreloadAssetCodeLists.Quest;
            // Two steps run in order: switch the preloaded set to the quest list, then fetch
            // Background5 and set it as background before completing. completion is also passed in
            // as the second argument of both calls.
            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(preloadAssetCodes, (Dictionary<string, Asset> _assets) => {
                Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background5, _asset => {
                    SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                    completion(ControllerTransitionStatus.Completed);
                });
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        // The touch prompt stays hidden until the chain's last step re-enables it.
        ClearTransitionHistory();
        DisableTouchScreen();

        // Each step receives a completion to call when it is done, so the next step waits for it.
        var actionChainManager = ActionChainManager.Create(gameObject);
        actionChainManager.Add(_completion => SlideIn(resultPanel.gameObject, 0, _completion));
        actionChainManager.Add(_completion => resultPanel.StartAnimation(_completion));
        actionChainManager.Add(_completion => SlideIn(jewelBonusPanel.gameObject, 0, _completion));
        actionChainManager.Add(_completion => ApplyJewelBonus(_completion));
        // The modal step is added only when the response has an election ticket. The chain resumes
        // only after that modal closes.
        if (electionTicket != null)
        {
            var presents = new List<Present>();
            if (electionTicket != null) { presents.Add(electionTicket); }
            actionChainManager.Add(_comletion => {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                var modal = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab);
                modal.Initialize(AppLocalization.Dictionary.QuestResultBonusListTitle, presents, assetDictionary, true);
                modal.AddOnCloseDelegate(_layer => _comletion());
            });
        }
        // Enabling touch is the last step, after every animation and the optional modal.
        actionChainManager.Add(() => EnableTouchScreen());
        actionChainManager.Execute();
    }

    /// <summary>
    /// Only the result, jewel bonus and card panels are hidden here; SlideIn activates them later.
    /// The result panel gets the produce points without the jewel bonus, which the bonus panel
    /// shows on its own. For example, 120 points got with a 20-point bonus shows 100 on the result
    /// panel and 20 on the bonus panel.
    /// </summary>
    private void Initialize()
    {
        resultPanel.gameObject.SetActive(false);
        jewelBonusPanel.gameObject.SetActive(false);
        cardPanel.gameObject.SetActive(false);

        resultPanel.Initialize(userCurrentQuest.JewelsCountMap, gotUserExp, gotProducePoint - jewelBonusProducePoint,
                               user, ShowRankUpView, nextLevelExps);
        jewelBonusPanel.Initialize(userCurrentQuest.JewelsCountMap, bonusJewelsCountMap, jewelBonusProducePoint);

        cardPanel.Initialize(unit.UserCards, growthTotalPoint, assetDictionary);

        missionPanel.Initialize(quest.Missions, beforeUserQuest.CompletedMissionMap, userCurrentQuest.CompletedMissionMap,
                                userCurrentQuest.IsClearQuest);
        eventPanel.Initialize(cardEventSummaries, beforeUserQuest.CardEventInfoMap, userCurrentQuest.CardEventInfoMap);
    }

    public void OnTouchScreen()
    {
        // The confirm sound plays on any tap outside InTransition, including taps in Finished.
        if (state != State.InTransition) { CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK); }

        switch (state)
        {
            // The state becomes InTransition at once, so taps during the slides are ignored. Both
            // first-page panels slide out and are destroyed. SecondPage is set only after the card
            // panel has arrived and its animations have started.
            case State.FirstPage:
                state = State.InTransition;
                SlideOut(resultPanel.gameObject);
                SlideOut(jewelBonusPanel.gameObject);
                SlideIn(cardPanel.gameObject, 0, () => {
                    cardPanel.ShowExp();
                    cardPanel.StartAnimations();
                    state = State.SecondPage;
                });
                break;
            // No transition state is used here; the second card panel is shown and the state moves
            // straight to ThirdPage.
            case State.SecondPage:
                cardPanel.ShowSecondPanel();
                state = State.ThirdPage;
                break;
            // When the quest is cleared, the mission animation, then the event animation, then the
            // campaign presents run before Finished is set. When it is not cleared, a message
            // dialog sets Finished once it closes. The event panel slides in 0.1 seconds after the
            // mission panel, with no callback.
            case State.ThirdPage:
                state = State.InTransition;
                SlideOut(cardPanel.gameObject);
                SlideIn(missionPanel.gameObject, 0, () => {
                    if (userCurrentQuest.IsClearQuest)
                    {
                        missionPanel.StartAnimations(() => {
                            eventPanel.StartAnimations(() => {
                                ShowCampaignPresentsView(() => { state = State.Finished; });
                            });
                        });
                    }
                    else
                    {
                        ShowDialogView(AppLocalization.Dictionary.QuestResultNotClearMessage, null, () => { state = State.Finished; });
                    }
                });
                SlideIn(eventPanel.gameObject, 0.1f, () => { });
                break;
            case State.Finished:
                // With a server-named controller, its parameters are built from the server
                // dictionary and the back key leads to MyPageController.
                if (string.IsNullOrEmpty(nextControllerName))
                {
                    AppApplication.SwitchController<MyPageController>(new ControllerParameter
                    {
                        {MyPageController.ParameterKey.FromQuest, true}
                    });
                }
                else
                {
                    var param = new ControllerParameter(nextControllerParams);
                    param.BackKeyAction = () => AppApplication.SwitchController<MyPageController>();
                    AppApplication.SwitchController(nextControllerName, param);
                }
                break;
        }
    }

    /// <summary>
    /// The tween moves the panel by panelSlideOutPositionX relative to its position, then destroys
    /// it, so a slid-out panel cannot be shown again.
    /// </summary>
    private void SlideOut(GameObject go)
    {
        TweenX.Add(go, panelSlideTime, panelSlideOutPositionX).By().EaseOutQuad()
             .Then(() => Destroy(go));
    }

    /// <summary>
    /// The panel is first shifted by slideRightPositionTransform's local position and activated. It
    /// is then tweened back by the negated offset, so it ends where it was placed. For example, a
    /// panel at x 0 with an offset of 933 starts at 933 and ends at 0. delay postpones the start,
    /// and completion is optional.
    /// </summary>
    private void SlideIn(GameObject go, float delay, Action completion = null)
    {
        go.transform.localPosition += slideRightPositionTransform.localPosition;
        go.SetActive(true);
        TweenXYZ.Add(go, panelSlideTime, -slideRightPositionTransform.localPosition).By().Delay(delay).EaseOutQuad()
             .Then(() => {
                 if (completion != null) { completion(); }
             });
    }

    /// <summary>
    /// Runs the bonus animation, then sets FirstPage before calling completion. From this point
    /// taps advance the pages, even though the touch prompt appears only at the end of the outer
    /// chain.
    /// </summary>
    private void ApplyJewelBonus(Action completion)
    {
        var actionChainManager = ActionChainManager.Create(gameObject);
        actionChainManager.Add(_completion => jewelBonusPanel.StartAnimation(_completion));
        actionChainManager.Add(() => {
            state = State.FirstPage;
            completion();
        });
        actionChainManager.Execute();
    }

    private void EnableTouchScreen()
    {
        touchScreenLabel.gameObject.SetActive(true);

        // While the Quest tutorial checkpoint is not passed, SelectMany runs three tutorial steps
        // strictly in order: popup Quest2_3, then the QuestFinish tutorial, then popup Quest1_6.
        // Subscribe starts the sequence.
        if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Quest))
        {
            TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest2_3)
                            .SelectMany(_ => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestFinish))
                            .SelectMany(_ => TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest1_6))
                            .Subscribe();
        }
    }

    private void DisableTouchScreen()
    {
        touchScreenLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens the rank-up modal on ModalLayerL1. Once the modal is initialized it plays the
    /// animation for the user and, if the unit has a leader card, plays that card's rank-up voice
    /// once. The result panel's callback is called when the modal closes.
    /// </summary>
    private void ShowRankUpView(Action compeltion)
    {
        var rankupView = PresentModalView<RankUpView>(RankUpView.Prefab, LayerDefine.LayerDepth.ModalLayerL1, true, false);
        rankupView.Initialize(() => {
            rankupView.PlayAnimation(user);
            var cutInUserCard = unit.LeaderUserCard;
            if (cutInUserCard != null)
            {
                Service<AudioPlayService>.SharedInstance.PlayOnce(
                    name,
                    cutInUserCard.RankupVoiceAssetCode,
                    AudioPlayService.AudioLayerType.Voice,
                    true,
                    1f,
                    0f
                );
            }
        });
        rankupView.AddOnCloseDelegate(_layer => compeltion());
    }

    public void ShowMissionPresentsView(Action callback)
    {
        // Null and empty lists both skip the modal and call the callback at once. Otherwise the
        // callback is called only when the modal closes.
        if (!ListUtil.IsNullOrEmpty(missionPresents))
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
            var modal = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab);
            modal.Initialize(AppLocalization.Dictionary.QuestMissionPresentTitle, missionPresents, assetDictionary, true);
            modal.AddOnCloseDelegate(_layer => callback());
        }
        else
        {
            callback();
        }
    }

    public void ShowEventPresentsView(Action callback)
    {
        // Works the same way as the mission presents, with the event title and list.
        if (!ListUtil.IsNullOrEmpty(eventPresents))
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
            var modal = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab);
            modal.Initialize(AppLocalization.Dictionary.QuestEventPresentTitle, eventPresents, assetDictionary, true);
            modal.AddOnCloseDelegate(_layer => callback());
        }
        else
        {
            callback();
        }
    }

    public void ShowCampaignPresentsView(Action callback)
    {
        // Same pattern, but the title comes from the server response instead of the localization
        // dictionary.
        if (!ListUtil.IsNullOrEmpty(campaignPresents))
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
            var modal = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab);
            modal.Initialize(campaignPresentViewTitle, campaignPresents, assetDictionary, true);
            modal.AddOnCloseDelegate(_layer => callback());
        }
        else
        {
            callback();
        }
    }
}
