/*
 * Lists every live it is given, each row showing the live, its card and the user's level for it.
 * Initialize stores the lives, the user session and the asset map, then builds one row for each
 * live in list order and hands the rows to the scroll view. The level comes from the session's
 * level map, keyed by live id. A live with no entry passes null, which the row turns into a
 * not-yet-joined text.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// [ビュー] ライブの全ライブリスト表示
/// </summary>
public class LiveAllListView : TweenView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Live/LiveAllListView"); } }

    #region Serialize Fields
    /// <summary>
    /// [スクロールビュー] ライブ一覧
    /// </summary>
    [SerializeField]
    private GKUIScrollView scrollView;
    #endregion Serialize Fields

    #region Private Members

    /// <summary>
    /// ライブ一覧
    /// </summary>
    private List<Live> lives;

    /// <summary>
    /// ユーザーセッション
    /// </summary>
    private UserSession userSession;

    /// <summary>
    /// アセットマップ
    /// </summary>
    private Dictionary<string, Asset> assetMap;
    #endregion Private Members

    #region Public Methods

    /// <summary>
    /// パラメータの初期化
    /// </summary>
    /// <param name="lives">ライブ一覧</param>
    /// <param name="userSession">UserSession</param>
    /// <param name="assetMap">アセットMap</param>
    public void Initialize(List<Live> lives, UserSession userSession, Dictionary<string, Asset> assetMap)
    {
        this.lives = lives;
        this.userSession = userSession;
        this.assetMap = assetMap;

        SetUpScrollView();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// スクロールビューの初期設定
    /// </summary>
    private void SetUpScrollView()
    {
        var items = new List<ScrollViewItem>();
        foreach (var live in lives)
        {
            // Null stands for no entry; the ContainsKey check keeps the indexer from throwing on a
            // live the user has no level for.
            int? maxLevel = null;
            if (this.userSession.LiveLevelMap.ContainsKey(live.Id))
            {
                maxLevel = this.userSession.LiveLevelMap[live.Id];
            }
            items.Add(CreateScrollViewItem(live, maxLevel));
        }

        scrollView.Initialize(items, 0);
    }

    /// <summary>
    /// スクロールビューアイテム生成
    /// </summary>
    /// <param name="live">ライブ</param>
    /// <param name="maxLevel">現在のレベル</param>
    /// <returns>スクロールビューアイテム</returns>
    private ScrollViewItem CreateScrollViewItem(Live live, int? maxLevel)
    {
        GameObject prefab = this.scrollView.ScrollViewItemPrefab;

        // Rows are created under this view's own game object from the scroll view's item prefab,
        // which must carry a LiveAllScrollViewItem component.
        GameObject gameObject = GameObjectUtil.CreateGameObject(prefab, base.gameObject);
        var scrollViewItem = gameObject.GetComponent<LiveAllScrollViewItem>();

        scrollViewItem.Initialize(live, maxLevel, this.assetMap);

        return scrollViewItem;
    }

    #endregion Private Methods
}
