/*
 * Shows a titled list of cards from a gacha history entry. Initialize stores the cards and asset
 * map and puts off building the scroll view until the show tween finishes. At that point each card
 * becomes a GachaHistoryCardScrollViewItem, created under this view and initialized with the
 * shared asset map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ履歴詳細
/// </summary>
public class GachaHistoryDetailView : TweenView
{
    [SerializeField]
    private UILabel title;

    [SerializeField]
    private GameKit.GKUIScrollView scrollView;

    private List<Card> cards;

    private Dictionary<string, Asset> assetMap;

    public static GameObject Prefab
    {
        get
        {
            // Loads the prefab from Resources on each access.
            return Resources.Load<GameObject>("Prefabs/Gacha/GachaHistoryDetailView");
        }
    }

    public void Initialize(string title, List<Card> cards, Dictionary<string, Asset> assetMap)
    {
        GameKit.UIUtil.TrySetText(this.title, title);
        this.cards = cards;
        this.assetMap = assetMap;
        OnFinishShowTween = SetUpScrollView;
    }

    private void SetUpScrollView()
    {
        var items = new List<ScrollViewItem>();
        foreach (var card in this.cards)
        {
            items.Add(CreateScrollViewItem(card));
        }
        // Items are handed over in the same order as the card list.
        scrollView.Initialize(items);
    }

    private ScrollViewItem CreateScrollViewItem(Card card)
    {
        var prefab = scrollView.ScrollViewItemPrefab;
        var viewObject = GameKit.GameObjectUtil.CreateGameObject(prefab, gameObject);
        var item = viewObject.GetComponent<GachaHistoryCardScrollViewItem>();
        item.Initialize(card, assetMap);
        return item;
    }
}
