/*
 * Shows an event announcement: an optional background, a campaign banner, texts, and a pageable
 * strip of card images. onWillAppear caches the server data. onAppear and SetupScrollView turn it
 * into widgets, and Update keeps the arrow buttons in step with whichever card is centered,
 * including after manual swipes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class EventAnnounceController : AppPrefabController
{
    [SerializeField]
    private GameKit.GKUIScrollView scrollView;
    [SerializeField]
    private UITexture eventBackground;
    [SerializeField]
    private UITexture banner;
    [SerializeField]
    private UILabel eventTitle;
    [SerializeField]
    private UILabel eventDescription;
    [SerializeField]
    private UILabel schedule;
    [SerializeField]
    private ArrowButton arrowButton;

    private Dictionary<string, Asset> assetDictionary;
    private Campaign campaign;
    private EventAnnounce eventAnnounce;
    private int currentCardIndex;

    public class ParameterKey
    {
        public static readonly string EventAnnounceId = "EventAnnounceId";
    }

    public static string PrefabDirPath {
        get { return "Prefabs/Event"; }
    }

    public static string PrefabName {
        get { return "EventAnnounceController"; }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus>  completion)
    {
        int eventAnnounceId = controllerParameter.GetValue<int>(ParameterKey.EventAnnounceId);
        var request = new EventAnnounceRequest(eventAnnounceId);
        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as EventAnnounceResponse;
            assetDictionary = response.AssetDictionary;
            campaign = response.Campaign;
            eventAnnounce = response.EventAnnounce;
            completion(GameKit.ControllerTransitionStatus.Completed);
            return;
        }, completion);
    }

    public override void onAppear()
    {
        // The background is optional: when its asset code is not among the loaded assets, the
        // background object is hidden instead of being given a texture.
        if (assetDictionary.ContainsKey(eventAnnounce.BackgroundAssetCode))
        {
            eventBackground.SetTextureFromAsset(assetDictionary, eventAnnounce.BackgroundAssetCode);
        }
        else
        {
            eventBackground.gameObject.SetActive(false);
        }
        banner.SetTextureFromAsset(assetDictionary, campaign.BannerAssetCode);
        eventTitle.text = eventAnnounce.Name;
        eventDescription.text = eventAnnounce.Description;
        schedule.text = eventAnnounce.Schedule;

        SetupScrollView();
    }

    public override void PlayBGM()
    {
        // Skips playback while eventAnnounce is still null, before onWillAppear's response has
        // arrived; otherwise it plays the event's own track.
        if (eventAnnounce != null)
        {
            CommonAudioPlayer.PlayBGM(eventAnnounce.BgmAssetCode, 1.0f, true);
        }
    }

    private void SetupScrollView()
    {
        // Each announcement card becomes one scroll item in list order, so the arrow index matches
        // the card position.
        var scrollViewItems = new List<ScrollViewItem>();
        foreach (var card in eventAnnounce.EventAnnounceCards)
        {
            scrollViewItems.Add(CreateEventCardItem(card));
        }
        scrollView.Initialize(scrollViewItems);
        currentCardIndex = 0;
        arrowButton.Initialize(MovePrevCard, MoveNextCard);
        // Arrows start at index 0 before any paging; from then on, Update tracks the actual
        // centered item.
        arrowButton.UpdateByIndex(currentCardIndex, scrollViewItems.Count);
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
        var cardObj = GameKit.GameObjectUtil.CreateGameObject(scrollView.ScrollViewItemPrefab, gameObject);
        cardObj.GetComponent<UITexture>().SetTextureFromAsset(assetDictionary, card.CardDetailTextureAssetCode);
        return cardObj.GetComponent<ScrollViewItem>();
    }

    private void Update()
    {
        // Items are null until SetupScrollView runs. If no item is centered, IndexOf returns -1
        // and that value is passed to the arrows.
        if (scrollView.ScrollViewItems != null)
        {
            int currentIndex = scrollView.ScrollViewItems.IndexOf(scrollView.CurrentCenterItem);
            arrowButton.UpdateByIndex(currentIndex, scrollView.ScrollViewItems.Count);
        }
    }
}
