/*
 * Shows one page of a ranking list with a rank jump selector and previous and next page buttons.
 * Initialize stores the page, the page count, the chosen jump rank, the selectable ranks, the
 * assets and the users. It then wires the page buttons and builds the selector entries and the
 * list rows. The page buttons and selector choices do not change this view themselves; they only
 * call ReloadPage with a page and a jump rank for the owner to act on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RankingView : MonoBehaviour
{
    [SerializeField] private ListScrollView rankingScrollView;
    [SerializeField] private UILabel rankRangeBegin;
    [SerializeField] private PopupTextSelector rankRangeSelector;
    [SerializeField] private ArrowButton paginationButton;
    [SerializeField] private RankingScrollViewItem rankingScrollViewItemPrefab;
    [SerializeField] private UIWidget rankingScrollViewLastItemPrefab;
    // ページング
    private int currentPage;
    private int totalPagesCount;
    /// <summary>
    /// Rank chosen in the selector, or null when none is chosen; RankingNavigationSelf means the
    /// user's own rank.
    /// </summary>
    private int? navigatedRank;
    private List<int> navigationRanks;
    private Dictionary<string, Asset> assetDictionary;
    private List<RankingUser> rankingUsers;
    /// <summary>
    /// Maps each selectable rank to its display text. UpdatePagination rebuilds it, and the
    /// selector handler searches it by value.
    /// </summary>
    private Dictionary<int, string> navigationRankDictionary;

    /// <summary>
    /// ページング用の表示順変更デリゲート（ページ、指定ランキング順位）
    /// </summary>
	public Action<int, int?> ReloadPage
	{
		get;
		set;
	}
    /// <summary>
    /// Rank value that stands for the jump-to-self entry.
    /// </summary>
    public static readonly int RankingNavigationSelf = 0; // 自分のランキング順位
    #region Initialize

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="currentPage">現在のページ</param>
    /// <param name="totalPagesCount">総ページ数</param>
    /// <param name="navigatedRank">指定ランキング順位（指定されない場合はNULL）</param>
    /// <param name="navigationRanks">指定ランキング順位プルダウンのリストで表示される指定ランキング順位</param>
    /// <param name="assetDictionary">アセット辞書</param>
    /// <param name="rankingUsers">ランキング情報</param>
	public void Initialize(int currentPage, int totalPagesCount, int? navigatedRank, List<int> navigationRanks, Dictionary<string, Asset> assetDictionary, List<RankingUser> rankingUsers) {
        this.currentPage = currentPage;
        this.totalPagesCount = totalPagesCount;
        this.navigatedRank = navigatedRank;
        this.navigationRanks = navigationRanks;
        this.assetDictionary = assetDictionary;
        this.rankingUsers = rankingUsers;
        // ページング用デリゲート設定
        this.paginationButton.Initialize(OnMovePreviousPage, OnMoveNextPage);
        UpdateView();
    }
    #endregion

    #region PopupTextSelectorイベント

    /// <summary>
    /// 指定ランキング順位が変わった時の処理
    /// </summary>
    /// <param name="value">選択された表示文字列</param>
    private void RankingNavigationValueChanged(string value)
    {
        if (this.ReloadPage != null) {
            // The selector reports display text, so the rank is found by matching that text. The
            // first match reloads with page 0 and that rank; text that matches nothing does
            // nothing.
            foreach (KeyValuePair<int, string> navigationRankDic in navigationRankDictionary) {
                if (navigationRankDic.Value.Equals(value)) {
                    this.ReloadPage(0, navigationRankDic.Key);
                    break;
                }
            }
        }
    }
    #endregion

    #region UpdateView

    /// <summary>
    /// ランキングページングリストの表示更新
    /// </summary>
    private void UpdatePagination() {
        this.navigationRankDictionary = new Dictionary<int, string>();
        // Example: ranks [0, 100] give the localized self-rank text for 0, and the rank format
        // applied to the number-formatted 100.
        foreach (int navigationRank in this.navigationRanks) {
            string rankString = string.Empty;
            if (navigationRank == RankingNavigationSelf) {
                rankString = AppLocalization.Dictionary.EventRankingNavigationSelfRank;
            } else {
                rankString = string.Format(AppLocalization.Dictionary.EventRankingNavigationRankFormat, TextUtil.NumberFormat(navigationRank));
            }
            // A duplicate rank in navigationRanks makes Add throw.
            this.navigationRankDictionary.Add(navigationRank, rankString);
        }
        List<string> navigationRanks = new List<string>();
        navigationRanks.AddRange(this.navigationRankDictionary.Values);
        this.rankRangeSelector.Initialize(navigationRanks, false, null, null, RankingNavigationValueChanged);
        // A navigated rank must be one of navigationRanks, because the dictionary lookup throws
        // otherwise.
        if (this.navigatedRank != null) {
            this.rankRangeSelector.SetText(this.navigationRankDictionary[(int)this.navigatedRank]);
        }

        // Pagination carries the page count and the current page so the arrow button can update
        // itself.
        Pagination pagination = new Pagination();
        pagination.TotalPages = this.totalPagesCount;
        pagination.CurrentPage = this.currentPage;
        this.paginationButton.UpdateByPagination(pagination);
    }

    /// <summary>
    /// 表示更新
    /// </summary>
    private void UpdateView() {
        // ランキングページングリスト更新
        UpdatePagination();

        UIWidget goToScrollViewItem = null;
        // The first user's rank becomes the page's starting rank, shown in rankRangeBegin.
        int? topRank = null;
        List<UIWidget> rankingScrollViewItemList = new List<UIWidget>();
        foreach(RankingUser rankingUser in this.rankingUsers) {
            if (topRank == null) {
                topRank = rankingUser.Rank;
            }
            RankingScrollViewItem rankingScrollViewItem = GameObjectUtil.CreateGameObject(this.rankingScrollViewItemPrefab.gameObject, this.gameObject).GetComponent<RankingScrollViewItem>();
            rankingScrollViewItem.Initialize(rankingUser.Name, rankingUser.Rank, rankingUser.Point, rankingUser.IconAssetCode, this.assetDictionary);
            UIWidget rankingScrollViewItemWidget = rankingScrollViewItem.gameObject.GetComponent<UIWidget>();
            // The scroll target is set only when jumping to self and the row's user id matches the
            // current user; otherwise goToScrollViewItem stays null.
            if (this.navigatedRank != null && this.navigatedRank == RankingNavigationSelf && rankingUser.Id.Equals(Service<UserService>.SharedInstance.User.Id)) {
                goToScrollViewItem = rankingScrollViewItemWidget;
            }
            rankingScrollViewItemList.Add(rankingScrollViewItemWidget);
        }
        // A trailing item from the last-item prefab always ends the list after all user rows; it
        // is parented to the scroll view, not to this object.
        GameObject rankingScrollViewLastItem = GameKit.GameObjectUtil.CreateGameObject(this.rankingScrollViewLastItemPrefab.gameObject, this.rankingScrollView.gameObject);
        UIWidget rankScrollViewLastItemWidget = rankingScrollViewLastItem.GetComponent<UIWidget>();
        rankingScrollViewItemList.Add(rankScrollViewLastItemWidget);

        this.rankingScrollView.Initialize(rankingScrollViewItemList, goToScrollViewItem);

        // With no users the range label is left unchanged.
        if (topRank != null) {
            string rank = TextUtil.NumberFormat((int)topRank) + AppLocalization.Dictionary.DrefesRankingSuffix;
            UIUtil.TrySetText(this.rankRangeBegin, string.Format(AppLocalization.Dictionary.RangeBeginFormat, rank));
        }
    }
    #endregion

    #region User interaction

    /// <summary>
    /// 次ページ遷移ボタン押下時の処理
    /// </summary>
	public void OnMoveNextPage()
	{
		// Next moves only while the current page is below totalPagesCount, so on page 3 of 3 it
		// does nothing; the jump rank is kept.
		if (this.currentPage < this.totalPagesCount && this.ReloadPage != null)
		{
			this.ReloadPage(currentPage+1, this.navigatedRank);
		}
	}

    /// <summary>
    /// 前ページ遷移ボタン押下時の処理
    /// </summary>
	public void OnMovePreviousPage()
	{
		// Previous moves only from pages above 1, and it also keeps the current jump rank.
		if (this.currentPage > 1 && this.ReloadPage != null)
		{
			this.ReloadPage(currentPage-1, this.navigatedRank);
		}
	}
    #endregion
    
}
