/*
 * Extends the card scroll item with a slot index and a blank placeholder, so one item can stand
 * for a unit position whether it is filled or empty. Initialize runs the base card setup, then
 * shows either the card view or the placeholder. It points the visible one's click at the supplied
 * callback with this item, and Index tells the callback which slot was tapped.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class UnitCardListItem : CardScrollViewItem
{
    public int Index { get; set; }

    [SerializeField]
    private UISprite blankCard;

    private void Awake()
    {
    }

    public void Initialize(UserCard userCard, int index, Dictionary<string, Asset> assetDictionary, System.Action<UnitCardListItem> onClickUnitCardListItem, CardInfoDisplayTypeSwitcher.CardInfoDisplayType currentCardInfoDisplayType)
    {
        this.Initialize(userCard, assetDictionary, currentCardInfoDisplayType);
        // Index lets the click callback tell which unit position was chosen.
        this.Index = index;

        if (userCard == null)
        {
            this.blankCard.TrySetActive(true);
            this.cardViewModel.TrySetActive(false);
            // Both branches expect a UIEventListener on the object, and the handler hands back
            // this item.
            this.blankCard.gameObject.GetComponent<UIEventListener>().onClick = (go) =>
            {
                onClickUnitCardListItem(this);
            };
        }
        else
        {
            this.cardViewModel.TrySetActive(true);
            this.blankCard.TrySetActive(false);
            // Lazy assets are loaded only when a card is present.
            this.cardViewModel.LoadLazyAssets();
            this.cardViewModel.gameObject.GetComponent<UIEventListener>().onClick = (go) =>
            {
                onClickUnitCardListItem(this);
            };
        }
        // Set after the base setup so the item ends up with the requested display type.
        CurrentCardInfoDisplayType = currentCardInfoDisplayType;
    }

    public void SetSwipeEvent(System.Action onSwipeLeft, System.Action onSwipeRight)
    {
        SetSwipeEvent(onSwipeLeft, onSwipeRight, this.blankCard.gameObject);
        SetSwipeEvent(onSwipeLeft, onSwipeRight, this.cardViewModel.gameObject);
    }

    private void SetSwipeEvent(System.Action onSwipeLeft, System.Action onSwipeRight, GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // Objects without a SwipeEventListener are skipped silently.
        SwipeEventListener swipeEventListener = go.GetComponent<SwipeEventListener>();
        if (swipeEventListener != null)
        {
            swipeEventListener.Initialize(onSwipeLeft, onSwipeRight);
        }
    }
}
