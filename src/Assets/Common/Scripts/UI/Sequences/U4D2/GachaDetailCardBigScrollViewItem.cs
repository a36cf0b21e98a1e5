/*
 * Scroll list item showing a card with its rate; tapping detail fetches the card's big image from
 * the server and opens a zoom view for it.
 */
using GameKit;
using UnityEngine;

public class GachaDetailCardBigScrollViewItem : MonoBehaviour
{
    [SerializeField] private CardViewModel cardViewModel;
    [SerializeField] private UILabel ratioLabel;

    public void Initialize(Card card, 
                           System.Collections.Generic.Dictionary<string, Asset> assetDictionary, 
                           string ratio)
    {
        cardViewModel.Card = card;
        cardViewModel.AssetDictionary = assetDictionary;
        UIUtil.TrySetText(ratioLabel, ratio);
    }

    public void OnClickDetail()
    {
        // Uses the mini loading indicator while the request runs.
        AppApplication.RootController.CommunicateServer(
            new CardBigImageAndSdRequest(cardViewModel.Card.ID)
            , Loading.LoadingViewType.Mini 
            , (_response) =>
            {
                var response = _response as CardBigImageAndSdResponse;
                var detailView = AppApplication.RootController.PresentModalView<CardDetailZoomView>(CardDetailZoomView.Prefab);
                // The zoom view gets a new UserCard carrying only the asset codes, title and name
                // from the response.
                var card = new UserCard();
                card.AssetCodeMap = response.Card.AssetCodeMap;
                card.Title = response.Card.Title;
                card.Name = response.Card.Name;
                card.Evolution = false;  //進化前の情報しか出さないので
                detailView.Initialize(card, response.AssetDictionary, null);
            });
    }
}
