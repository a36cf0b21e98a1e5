/*
 * Fills a dialog with a title, an optional notice line and one list row per present. Each row is
 * built from scrollViewItemPrefab under listScrollView and given the shared assets dictionary. The
 * row widgets are then handed to listScrollView in present order, and closing goes through
 * TweenView's Close.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// 受け取ったプレゼント (報酬) の一覧を知らせるダイアログ
/// 必要なら「プレゼントボックスに送りました」の一文を添える
/// </summary>
public class PresentListNoticeView : TweenView
{
    /// <summary>
    /// Loaded from Resources on every access and not cached.
    /// </summary>
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/MyPage/PresentListNoticeView"); } }

    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel noticeMessage;

    [SerializeField]
    ListScrollView listScrollView;

    [SerializeField]
    PresentViewModel scrollViewItemPrefab;

    /// <param name="title">タイトル</param>
    /// <param name="presents">受け取ったプレゼント</param>
    /// <param name="assets">アセット</param>
    /// <param name="isNoticeMessageVisible">プレゼントボックスに送った旨を表示するか</param>
    public void Initialize(string title, List<Present> presents, Dictionary<string, Asset> assets, bool isNoticeMessageVisible = true)
    {
        UIUtil.TrySetText(this.title, title);
        // The notice text is set even when the line will be hidden.
        UIUtil.TrySetText(noticeMessage, AppLocalization.Dictionary.PresentListNoticeMessage);
        UIUtil.TrySetActive(noticeMessage, isNoticeMessageVisible);

        var widgets = new List<UIWidget>();
        // A null presents list still initializes the scroll view, just with no rows.
        if (presents != null)
        {
            foreach (var present in presents)
            {
                // Each row is parented under listScrollView and receives the same assets
                // dictionary to resolve its display.
                var gameObject = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, listScrollView.gameObject);
                var presentViewModel = ComponentUtil.GetComponent<PresentViewModel>(gameObject);
                presentViewModel.SetPresentAndAssetDictionary(present, assets);
                widgets.Add(ComponentUtil.GetComponent<UIWidget>(gameObject));
            }
        }
        listScrollView.Initialize(widgets, null);
    }

    public void OnClickClose()
    {
        Close();
    }
}
