/*
 * Plays the result sequence of a finished management run. The data comes from a response passed in
 * the controller parameters, not from a server call. onAppear hides and initializes the panels,
 * then queues steps on an action chain that run one after another. The steps slide in and animate
 * the result panel, show received presents if any, slide in the card panel, show the card's exp
 * and love gain, and play a love rank-up if one happened. Next comes one dialog per unlock
 * message. A touch screen ends the sequence and leads to the management top screen.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;
using Uween;

public class ManagementResultController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string ManagementResultResponse = "ManagementResultResponse";
    }
    
    [SerializeField]
    private Transform slideRightPositionTransform;
    [SerializeField]
    private ManagementActivityViewModel activityViewModel;

    [SerializeField]
    private Transform touchScreenPosition;
    
    [SerializeField]
    private QuestResultPanel resultPanel;

    [SerializeField]
    private QuestResultCardPanel cardPanel;
    [SerializeField]
    private CardViewModel cardViewModel;
    [SerializeField]
    private UILabel addedLovePoint;

    /// <summary>
    /// Duration, in seconds, of each panel slide.
    /// </summary>
    private float panelSlideTime = 0.5f;
    
    private ManagementResultResponse response;
    
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Management";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "ManagementResultController";
        }
    }
    
    protected override string BGMAssetCode => PreloadAssetCodes.BGMSuccess;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        response = controllerParameter.GetValue<ManagementResultResponse>(ParameterKey.ManagementResultResponse);
        
        completion(ControllerTransitionStatus.Completed);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();

        // Panels are initialized and hidden before the chain runs, so the SlideIn steps can show
        // them.
        Initialize();
        
        var actionChain = ActionChainManager.Create(gameObject);
        
        actionChain.Add(_completion =>
        {
            SlideIn(resultPanel.gameObject, 0.0f, _completion);
        });
        
        actionChain.Add(_completion =>
        {
            resultPanel.StartAnimation(_completion);
        });
        
        // The present list step is queued only when presents were received; its close advances the
        // chain.
        if (!response.ReceivedPresents.IsNullOrEmpty())
        {
            actionChain.Add(_completion =>
            {
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                
                var presentListView = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab);
                presentListView.Initialize(AppLocalization.Dictionary.QuestResultBonusListTitle, response.ReceivedPresents, response.AssetDictionary, false);
                presentListView.AddOnCloseDelegate(_layer =>
                {
                    _completion();
                });
            });
        }
        
        actionChain.Add(_completion =>
        {
            SlideIn(cardPanel.gameObject, 0.0f, _completion);
        });
        
        actionChain.Add(() =>
        {
            cardPanel.ShowExp();
            cardPanel.StartAnimations();

            cardViewModel.UserCard = response.UserCard;
            UIUtil.TrySetText(addedLovePoint, string.Format("(+{0})", response.AddedLovePoint));
        });
        
        // The rank-up effect is queued only when the love rank rose during this run.
        if (response.CharacterLove.RankUpNow)
        {
            actionChain.Add(_completion =>
            {
                var effectView = PresentModalView<CharacterLoveRankUpView>(CharacterLoveRankUpView.Prefab);

                effectView.Play(response.CharacterLove, () =>
                {
                    effectView.Close();
                    _completion();
                });
            });   
        }

        // Queues one dialog per unlock message, each waiting for its close. The foreach variable
        // is fresh on each iteration, so each closure shows its own message.
        foreach (var unlockMessage in response.UnlockMessages)
        {
            actionChain.Add(_completion =>
            {
                ShowDialogView(unlockMessage, AppLocalization.Dictionary.Management, _completion);
            });   
        }

        // The final touch screen is placed at touchScreenPosition's local x and y.
        actionChain.Add(() =>
        {
            var view = TouchScreenView.PresentTouchScreenView(this, OnTouchScreen, LayerDefine.LayerDepth.ModalLayerL1);
            PositionUtil.LocalPositionAtXY(view.TouchScreenObject, touchScreenPosition.localPosition.x, touchScreenPosition.localPosition.y);
        });
        
        actionChain.Execute();
    }

    private void Initialize()
    {
        activityViewModel.BindEntityToView(response.AssetDictionary, response.ManagementActivity);
        
        UIUtil.TrySetActive(resultPanel, false);
        UIUtil.TrySetActive(cardPanel, false);
        
        resultPanel.Initialize(response.JewelsCountMap, response.GotUserExp, response.GotProducePoint,
            Service<UserService>.SharedInstance.User, ShowRankUpView, response.NextLevelExps);

        var userCards = new List<UserCard>();
        // The card panel takes a list, so the single result card is wrapped in one.
        userCards.Add(response.UserCard);
        cardPanel.Initialize(userCards, response.GrowthTotalPoints, response.AssetDictionary);
    }
    
    private void OnTouchScreen()
    {
        // Going back from the management top screen leads to MyPage.
        AppApplication.SwitchController<ManagementTopController>(new ControllerParameter
        {
            BackKeyAction = () =>
            {
                AppApplication.SwitchController<MyPageController>();
            }
        }, true);
    }

    private void SlideIn(GameObject go, float delay, Action completion = null)
    {
        // Moves the panel out by the slide offset, then tweens it back by the opposite offset (By
        // makes the tween relative). For example, an offset of (800, 0, 0) starts the panel 800
        // units right of its place and ends it where it began.
        go.transform.localPosition = go.transform.localPosition + slideRightPositionTransform.localPosition;
        go.SetActive(true);

        TweenXYZ.Add(go, panelSlideTime, -slideRightPositionTransform.localPosition).By()
            .Delay(delay).EaseOutQuad().Then(() =>
            {
                if (completion != null)
                    completion();
            });
    }

    private void ShowRankUpView(Action compeltion)
    {
        var rankupView = PresentModalView<RankUpView>(RankUpView.Prefab, true, false);

        rankupView.Initialize(() =>
        {
            rankupView.PlayAnimation(Service<UserService>.SharedInstance.User);

            // Plays the result card's rank-up voice once, on the voice layer.
            Service<AudioPlayService>.SharedInstance.PlayOnce(name, response.UserCard.RankupVoiceAssetCode,
                AudioPlayService.AudioLayerType.Voice, true);
        });

        rankupView.AddOnCloseDelegate(_layer =>
        {
            // The rank-up view calls back to the result panel only when it closes.
            compeltion();
        });
    }
}
