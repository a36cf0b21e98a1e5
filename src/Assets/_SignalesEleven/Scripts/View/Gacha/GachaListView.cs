/*
 * Builds an endless centering list of gachas, with up and down arrows that page through it. Each
 * gacha gets a cloned item wired to the shared onClick, and the item whose Id equals lastGachaId
 * is centered first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class GachaListView : MonoBehaviour {
    [SerializeField]
    private EndlessCenteringScrollView scrollView;
    [SerializeField]
    private GachaListViewItem itemPrefab;
    [SerializeField]
    private ArrowButton arrowButton;
    private List<UIWidget> itemWidgets;

    public void Initialize(List<Gacha> gachas, Dictionary<string, Asset> assetDictionary, Action<Gacha> onClick, int lastGachaId = 0) {
        itemWidgets = new List<UIWidget> ();

        UIWidget focusItem = null;
        foreach (Gacha gacha in gachas) {
            GameObject clone = GameObjectUtil.CreateGameObject (itemPrefab.gameObject, scrollView.gameObject);
            GachaListViewItem item = clone.GetComponent<GachaListViewItem> ();
            UIWidget widget = clone.GetComponent<UIWidget> ();
            item.Initialize (gacha, assetDictionary, onClick);
            itemWidgets.Add (widget);

            // 初期表示時
            if(gacha.Id == lastGachaId) {
                focusItem = widget;
            }
        }
        scrollView.Initialize (itemWidgets, focusItem);
        arrowButton.Initialize (OnClickTopButton, OnClickBottomButton);
    }

    public void OnClickTopButton() {
        scrollView.PagingPrevious ();
    }

    public void OnClickBottomButton() {
        scrollView.PagingNext ();
    }
}
