/*
 * Fills a scroll view with one item per given card and shows an empty message when there are none.
 * Each item comes from the scroll view's item prefab and is set up with its card and the shared
 * asset dictionary before the full list is handed to the scroll view.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// 絆カードリスト (絆を獲得できるカードの一覧)
/// </summary>
public class CharacterLoveCardListView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Character/CharacterLoveCardListView"); }
    }

    /// <summary>カード一覧ScrollView</summary>
    [SerializeField]
    private GKUIScrollView scrollView;

    /// <summary>カードが無い時の表示</summary>
    [SerializeField]
    private GameObject emptyMessage;

    /// <summary>
    /// 絆を獲得できるカードを一覧に並べる
    /// </summary>
    public void Initialize(List<UserCard> userCards, Dictionary<string, Asset> assetDictionary)
    {
        var items = new List<ScrollViewItem>();
        // A null card list is handled like an empty one: no items are built and the empty message
        // is shown.
        if (userCards != null)
        {
            foreach (var userCard in userCards)
            {
                var itemObject = GameObjectUtil.CreateGameObject(scrollView.ScrollViewItemPrefab, gameObject);
                // The item prefab must carry a CardScrollViewItem; otherwise item is null and the
                // next line throws.
                var item = itemObject.GetComponent<CardScrollViewItem>();
                item.Initialize(userCard, assetDictionary);
                items.Add(item);
            }
        }
        // The empty message is driven by the item count, so it also appears when null was passed.
        UIUtil.TrySetActive(emptyMessage, items.Count == 0);
        // This is called even with zero items, so the scroll view is always reset.
        scrollView.Initialize(items);
    }

    public void OnClickClose()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
        Close();
    }
}
