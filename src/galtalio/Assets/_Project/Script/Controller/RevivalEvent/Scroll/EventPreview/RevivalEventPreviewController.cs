/*
 * Shows a revival event before the player joins it. It fetches preview data for the event id,
 * binds the event, announce and campaign views, then shows either a join button with the coin
 * price or a not-available marker, depending on whether now falls within the event period. The
 * announce cards go into a paged scroll view with arrow buttons, and Update keeps the arrows in
 * step with the centred card each frame. Joining opens a confirm dialog that sends the join
 * request and moves to the event screen. When another event is already active, it opens a dialog
 * about that event instead.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RevivalEventPreviewController : AppPrefabController
{
    [SerializeField]
    private RevivalEventViewModel revivalEventViewModel;

    [SerializeField]
    private EventAnnounceViewModel eventAnnounceViewModel;

    [SerializeField]
    private CampaignViewModel campaignViewModel;

    [SerializeField]
    private GKUIScrollView scrollView;

    [SerializeField]
    private ArrowButton arrowButton;

    [SerializeField]
    private NavigationButton joinButton;

    [SerializeField]
    private UIWidget notAvailable;

    private RevivalEventPreviewResponse response;


    public static string PrefabDirPath
    {
        get { return "Prefabs/RevivalEvent"; }
    }

    public static string PrefabName
    {
        get { return "RevivalEventPreviewController"; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        var revivalEventId = controllerParameter.GetValue<int>(ParameterKey.RevivalEventId);

        CommunicateServerOnWillAppear(new RevivalEventPreviewRequest(revivalEventId),
            (ServerResponse _response) =>
            {
                response = _response as RevivalEventPreviewResponse;
                completion(ControllerTransitionStatus.Completed);
            }, completion);
    }

    public override void onAppear()
    {
        revivalEventViewModel.BindEntityToView(response.AssetDictionary, response.RevivalEvent);
        eventAnnounceViewModel.BindEntityToView(response.AssetDictionary, response.EventAnnounce);
        campaignViewModel.BindEntityToView(response.AssetDictionary, response.Campaign);

        // Both are hidden first so that exactly one of them ends up visible.
        UIUtil.TrySetActive(joinButton, false);
        UIUtil.TrySetActive(notAvailable, false);

        if (response.ChallengeDaysInfo.NowWithinRevivalEventPeriod)
        {
            // The required coin count is formatted into the localized join label.
            joinButton.ChangeText(
                string.Format(AppLocalization.Dictionary.RevivalEventJoinButtonAvailable,
                    response.RequiredCoinsCount));
            UIUtil.TrySetActive(joinButton, true);
        }
        else
        {
            UIUtil.TrySetActive(notAvailable, true);
        }

        SetupScrollView();
    }

    public override void PlayBGM()
    {
        // With no announce, no music is played and the base behaviour is not called either.
        if (response.EventAnnounce != null)
        {
            CommonAudioPlayer.PlayBGM(response.EventAnnounce.BgmAssetCode);
        }
    }

    private void SetupScrollView()
    {
        var scrollViewItems = new List<ScrollViewItem>();
        // One scroll item per announce card, in the announce's order.
        foreach (var card in response.EventAnnounce.EventAnnounceCards)
        {
            scrollViewItems.Add(CreateEventCardItem(card));
        }

        scrollView.Initialize(scrollViewItems, 5);
        arrowButton.Initialize(MovePrevCard, MoveNextCard);
        // Arrows start at the first card; Update corrects them once the view moves.
        arrowButton.UpdateByIndex(0, scrollViewItems.Count);
    }

    private void MovePrevCard()
    {
        scrollView.PagingPrevious();
    }

    private void MoveNextCard()
    {
        scrollView.PagingNext();
    }

    private ScrollViewItem CreateEventCardItem(EventAnnounceCard card)
    {
        // Card items are parented under this controller's object, not the scroll view's, and
        // textured from each card's detail asset code.
        var go = GameObjectUtil.CreateGameObject(scrollView.ScrollViewItemPrefab, gameObject);
        go.GetComponent<UITexture>().SetTextureFromAsset(
            response.AssetDictionary,
            card.CardDetailTextureAssetCode);
        return go.GetComponent<ScrollViewItem>();
    }

    private void Update()
    {
        // Runs every frame but does nothing until the scroll view has its items; if the centre
        // item is not in the list, IndexOf gives -1 and that is passed on as is.
        if (scrollView.ScrollViewItems != null)
        {
            var currentIndex = scrollView.ScrollViewItems.IndexOf(scrollView.CurrentCenterItem);
            arrowButton.UpdateByIndex(currentIndex, scrollView.ScrollViewItems.Count);
        }
    }

    public void OnClickProgress()
    {
        var param = CreateControllerParameterAddedReturnAction();
        // Uses the bonuses controller's key, whose string "RevivalEventId" equals the progress
        // controller's own key, so the id is found there.
        param.Add(RevivalEventPointBonusesController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
        AppApplication.SwitchController<RevivalEventProgressController>(param);
    }

    public void OnClickJoin()
    {
        // 現在開催中のイベントに参加していない場合
        if (response.ActiveRevivalEvent == null)
        {
            var revivalEventJoinConfirmView =
                PresentModalView<RevivalEventJoinConfirmView>(RevivalEventJoinConfirmView.Prefab, true, true);
            revivalEventJoinConfirmView.Initialize(response.RequiredCoinsCount, response.RevivalEvent,
                response.AttentionMessage, response.ChallengeDaysInfo,
                () =>
                {
                    var request = new RevivalEventJoinRequest(response.RevivalEvent.Id);
                    CommunicateServer(request, _response =>
                    {
                        // History is cleared before switching, so back on the event screen cannot
                        // return here; its back key goes to MyPage instead.
                        ClearTransitionHistory();
                        var param = new ControllerParameter();
                        param.Add(RevivalEventController.ParameterKey.RevivalEventId, response.RevivalEvent.Id);
                        param.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
                        // Uses the preview's event id, not anything from the join reply.
                        AppApplication.SwitchController<RevivalEventController>(param, true);
                    });
                });
        }
        else
        {
            var view =
                PresentModalView<RevivalEventJoinAlreadyJoinedView>(RevivalEventJoinAlreadyJoinedView.Prefab, true,
                    true);
            // Shown when the player is already in an active event; that event is passed to the
            // dialog.
            view.Initialize(response.ActiveRevivalEvent);
        }
    }

    public class ParameterKey
    {
        public static readonly string RevivalEventId = "RevivalEventId";
    }
}
