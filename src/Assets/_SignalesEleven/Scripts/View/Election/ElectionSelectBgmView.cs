/*
 * Modal BGM picker that lists tracks, focuses the one matching initialFocusBgmId, and closes
 * itself after a choice. Initialize stores its inputs and finds a BgmTrialPlayer on this object,
 * which every row shares for previews. It then registers a close handler and builds the rows.
 * Picking a row calls onSelect and then Close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ElectionSelectBgmView : TweenView
{
    [SerializeField]
    private ListScrollView scrollView;    //スクロールビュー
    [SerializeField]
    private UIWidget scrollViewItemPrefab;  //スクロールビューアイテム

    private List<Bgm> bgms;
    private int initialFocusBgmId;
    private Dictionary<string, Asset> assetDictionary;
    private Action<Bgm> onSelect;
    private BgmTrialPlayer bgmTrialPlayer;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Election/ElectionSelectBgmView"); }
    }

    public void Initialize(List<Bgm> bgms, int initialFocusBgmId, Dictionary<string, Asset> assetDictionary, Action<Bgm> onSelect)
    {
        this.bgms = bgms;
        this.initialFocusBgmId = initialFocusBgmId;
        this.assetDictionary = assetDictionary;
        this.onSelect = onSelect;
        bgmTrialPlayer = ComponentUtil.GetComponent<BgmTrialPlayer>(gameObject);

        // Stops any running preview whenever the view closes, by any route. The player may not be
        // present on this object, so it is checked before use.
        AddOnCloseDelegate((UILayerView _layer) => {
            if (bgmTrialPlayer != null) {
                bgmTrialPlayer.StopTrial(null);
            }
        });

        SetupScrollView();
    }

    private void SetupScrollView()
    {
        List<UIWidget> list = new List<UIWidget>();
        // Stays null when no track matches the id, and the list then opens with no focused item.
        // If ids repeat, the last match wins.
        UIWidget selectedScrollViewItem = null;

        foreach (Bgm bgm in bgms)
        {
            UIWidget item = CreateScrollViewItem(bgm);

            if (bgm.Id == initialFocusBgmId)
            {
                selectedScrollViewItem = item;
            }

            list.Add(item);
        }

        scrollView.Initialize(list, selectedScrollViewItem);
    }

    private UIWidget CreateScrollViewItem(Bgm bgm)
    {
        GameObject clone = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        ElectionSelectBgmScrollViewItem item = clone.GetComponent<ElectionSelectBgmScrollViewItem>();
        item.Initialize(bgm, assetDictionary, bgmTrialPlayer, (Bgm _bgm) => {
            if (onSelect != null)
                onSelect(_bgm);

            // onSelect runs before Close, so the caller receives the track while the modal is
            // still open.
            Close(); //モーダルビューを閉じる
        });
        return clone.GetComponent<UIWidget>();
    }
}
