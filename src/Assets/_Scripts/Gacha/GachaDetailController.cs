/*
 * Shows a gacha's contents grouped by rarity. onWillAppear fetches the gacha detail, asking only
 * for card icon assets and marking them lazy; onAppear then builds one flat widget list. Each
 * rarity gets a title with its ratio followed by its cards, and a card gets a big item with its
 * own ratio if it has one, otherwise a small item. Card items start inactive. A notifier run on
 * every scroll change activates items near the viewport and loads their lazy assets, and it
 * unloads and deactivates items that leave.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GachaDetailController : AppPrefabController {

    public static string PrefabDirPath {
        get {
            return "Prefabs/Gacha";
        }
    }

    public static string PrefabName {
        get {
            return "GachaDetailController";
        }
    }

    /// <summary>
    /// Keys for the gacha id and the gacha group id that onWillAppear reads and sends to the
    /// server.
    /// </summary>
    public static class ParameterKey {
        public static readonly string GachaId = "GachaId";
        public static readonly string GachaGroupId = "GachaGroupId";
    }

    [SerializeField]
    private GachaViewModel gachaViewModel;
    [SerializeField]
    private ListScrollView cardScrollView;

    /// <summary>
    /// Set by onWillAppear before the transition completes; onAppear reads it without a null check.
    /// </summary>
    private GachaDetailResponse response;

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion) {
        int gachaId = controllerParameter.GetValue<int>(GachaDetailController.ParameterKey.GachaId);
        int gachaGroupId = controllerParameter.GetValue<int>(GachaDetailController.ParameterKey.GachaGroupId);

        GachaDetailRequest request = new GachaDetailRequest(gachaId, gachaGroupId);
        // Icons are the only card assets requested, and as lazy codes they load only when
        // OnChangeItemVisible calls LoadLazyAssets.
        request.CardAssetCodeKeys = new List<string>() { Card.AssetCodeKey.Icon };
        request.LazyAssetCodeKeys = new string[] { Card.AssetCodeKey.Icon };

        CommunicateServerOnWillAppear(request, delegate(ServerResponse _res) {
            response = _res as GachaDetailResponse;

            completion(GameKit.ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear() {
        gachaViewModel.Gacha = response.Gacha;

        List<UIWidget> widgets = new List<UIWidget>();

        // The order of this map sets the order of the rarity sections.
        foreach (var rareTypeId_cards in response.GachaRareTypeIdCardsMap) {
            // Both the name and the ratio are looked up by the same rarity id, so each must have
            // an entry for every rarity key.
            string rareTypeName = response.GachaRareTypeIdNameMap[rareTypeId_cards.Key];
            string ratioStr = response.Gacha.RareTypeIdRatioStrMap[rareTypeId_cards.Key];

            widgets.Add(CreateTitleScrollViewItem(rareTypeName, ratioStr));

            foreach (var card in rareTypeId_cards.Value) {

                // CardRatio is keyed by the card ID as a string; for example, card 1203 with an
                // entry "1203" gets a big item showing that ratio text.
                if (response.CardRatio.ContainsKey(card.ID.ToString())) {
                    string cardRatioStr = response.CardRatio[card.ID.ToString()];

                    widgets.Add(CreateBigCardScrollViewItem(card, response.AssetDictionary, cardRatioStr));
                } else {
                    widgets.Add(CreateSmallCardScrollViewItem(card));
                }

              

            }

        }

        // The widgets end up in build order: a title, then its cards, then the next title.
        cardScrollView.Initialize(widgets);

        // Visibility is rechecked on every scroll position change.
        var notifier = new ScrollViewItemVisibleChangeNotifier(widgets,
          OnChangeItemVisible, OnChangeItemInvisible, IsItemVisible);

        cardScrollView.OnChangeScrollPosition = (Vector2 _rect) => {
            notifier.UpdateVisibleItems();
        };
    }

    /// <summary>
    /// Title items stay active; only card items are created inactive and wait for the notifier.
    /// </summary>
    private UIWidget CreateTitleScrollViewItem(string rareTypeName, string ratioStr) {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Gacha/GachaDetailTitleWithRatioScrollViewItem");
        GameObject obj = GameKit.GameObjectUtil.CreateGameObject(prefab, gameObject);

        GachaDetailTitleWithRatioScrollViewItem scrollViewItem = obj.GetComponent<GachaDetailTitleWithRatioScrollViewItem>();
        scrollViewItem.Initialize(rareTypeName, ratioStr);

        return scrollViewItem.GetComponent<UIWidget>();
    }

    private UIWidget CreateBigCardScrollViewItem(Card card, Dictionary<string, Asset> assets, string ratioStr) {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Gacha/GachaDetailCardBigScrollViewItem");
        GameObject obj = GameKit.GameObjectUtil.CreateGameObject(prefab, gameObject);

        GachaDetailCardBigScrollViewItem scrollViewItem = obj.GetComponent<GachaDetailCardBigScrollViewItem>();
        GameKit.UIUtil.TrySetActive(scrollViewItem, false);
        scrollViewItem.Initialize(card, assets, ratioStr);

        return scrollViewItem.GetComponent<UIWidget>();
    }

    private UIWidget CreateSmallCardScrollViewItem(Card card) {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/Gacha/GachaDetailCardSmallScrollViewItem");
        GameObject obj = GameKit.GameObjectUtil.CreateGameObject(prefab, gameObject);

        GachaDetailCardSmallScrollViewItem scrollViewItem = obj.GetComponent<GachaDetailCardSmallScrollViewItem>();
        GameKit.UIUtil.TrySetActive(scrollViewItem, false);
        scrollViewItem.Initialize(card);

        return scrollViewItem.GetComponent<UIWidget>();
    }

    // IsVisible getter
    private bool IsItemVisible(UIWidget item) {
        //スクロールビューで満たしてスクロールするほどのコンテンツがあれば上限表示になるので、上に間すぎなきゃ多分いけます
        float allowPosY = (item.transform.localPosition.y + cardScrollView.transform.localPosition.y);
        float scrollPanelY = cardScrollView.GetComponent<UIPanel>().height;
        // Sums the item and scroll view y offsets and compares the result to 75% of the panel
        // height; with an 800 height panel, items within ±600 count as visible.
        return Mathf.Abs(allowPosY) < scrollPanelY * 0.75f;
    }

    private void OnChangeItemVisible(UIWidget item) {
        // The item is activated before its assets load; items without a CardViewModel are only
        // activated.
        GameKit.UIUtil.TrySetActive(item, true);

        CardViewModel cardViewModel = item.GetComponent<CardViewModel>();
        if (cardViewModel != null ) {
            cardViewModel.LoadLazyAssets();
        }
    }

    private void OnChangeItemInvisible(UIWidget item) {
        // Lazy assets are released first, then the item is hidden.
        CardViewModel cardViewModel = item.GetComponent<CardViewModel>();
        if (cardViewModel != null) {
            cardViewModel.UnloadLazyAssets();
        }
        GameKit.UIUtil.TrySetActive(item, false);
    }
}
