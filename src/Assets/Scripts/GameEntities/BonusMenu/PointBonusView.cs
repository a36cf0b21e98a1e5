/*
 * Builds a scrolling list of point bonus rows, a receive-all button and optional paging controls,
 * and hands taps back to the owner through ReceiveItem, ReceiveAllItems and ReloadPage. Each
 * Initialize overload stores the data and rebuilds everything through UpdateView. Page buttons
 * don't change CurrentPage; they only pass the wanted page number to ReloadPage, and CurrentPage
 * changes only through an Initialize call. The list scrolls to the first achieved row not yet
 * received, or else to the last achieved row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class PointBonusView : MonoBehaviour
{
    [SerializeField]
    UILabel pointBonusTitle = null;
    [SerializeField]
    ListScrollView pointBonusScrollView = null;
    [SerializeField]
    PaginationViewModel paginationViewModel = null;
    [SerializeField]
    ArrowButton paginationButton = null;
    [SerializeField]
    NavigationButton receiveAllPointBonusesButton = null;

    [SerializeField]
    PointBonusScrollViewItem pointBonusScrollViewItemPrefab = null;
    [SerializeField]
    UIWidget pointBonusScrollViewLastItemPrefab = null;

    int userPoint;
    string title;
    string pointSuffix;
    ReceivedPointBonusMap receivedPointBonusMap;

    int totalPagesCount;
    int receivablePointBonusCount;

    List<PointBonus> pointBonuses;
    Dictionary<string, Asset> assetDictionary;


    public int CurrentPage { get; private set; }

    public Action<PointBonusScrollViewItem> ReceiveItem { get; set; }

    public Action<int> ReceiveAllItems { get; set; }

    public Action<int> ReloadPage { get; set; }


    /// <summary>
    /// Paged form without a title: title stays unset, so UpdatePagination writes a page-numbered
    /// title.
    /// </summary>
    public void Initialize(int userPoint, ReceivedPointBonusMap receivedPointBonusMap, List<PointBonus> pointBonuses, int currentPage, int totalPagesCount, int receivablePointBonusCount, Dictionary<string, Asset> assetDictionary)
    {
        this.userPoint = userPoint;
        this.receivedPointBonusMap = receivedPointBonusMap;
        this.pointBonuses = pointBonuses;
        CurrentPage = currentPage;
        this.totalPagesCount = totalPagesCount;
        this.receivablePointBonusCount = receivablePointBonusCount;
        this.assetDictionary = assetDictionary;


        paginationButton.Initialize(OnMovePreviousPage, OnMoveNextPage);

        UpdateView();
    }

    // ページング無し版
    public void Initialize(int userPoint, ReceivedPointBonusMap receivedPointBonusMap, List<PointBonus> pointBonuses, int receivablePointBonusCount, string title, Dictionary<string, Asset> assetDictionary, string pointSuffix = null)
    {
        // No pagination buttons are wired and CurrentPage is not set here, so first-only bonuses
        // are shown unless an earlier paged Initialize left CurrentPage above 1.
        this.userPoint = userPoint;
        this.pointSuffix = pointSuffix;
        this.receivedPointBonusMap = receivedPointBonusMap;
        this.pointBonuses = pointBonuses;
        this.receivablePointBonusCount = receivablePointBonusCount;
        this.title = title;
        this.assetDictionary = assetDictionary;

        pointBonusTitle.text = title;

        UpdateView();
    }

    // タイトル、ページンク指定有り
    public void Initialize(int userPoint, ReceivedPointBonusMap receivedPointBonusMap, List<PointBonus> pointBonuses, int currentPage, int totalPagesCount, int receivablePointBonusCount, 
        string title, Dictionary<string, Asset> assetDictionary, string pointSuffix = null)
    {
        this.userPoint = userPoint;
        this.pointSuffix = pointSuffix;
        this.receivedPointBonusMap = receivedPointBonusMap;
        this.pointBonuses = pointBonuses;
        CurrentPage = currentPage;
        this.totalPagesCount = totalPagesCount;
        this.receivablePointBonusCount = receivablePointBonusCount;
        this.title = title;
        this.assetDictionary = assetDictionary;


        paginationButton.Initialize(OnMovePreviousPage, OnMoveNextPage);

        pointBonusTitle.text = title;

        UpdateView();
    }

    /// <summary>
    /// Passing a count overwrites the stored one, and calling with none just redraws from the
    /// stored count. Any positive count gives the yellow enabled button; zero or less gives the
    /// gray disabled one.
    /// </summary>
    public void UpdateReceiveAllButton(int? receivablePointBonusCount = null)
    {
        if (receivablePointBonusCount != null)
            this.receivablePointBonusCount = receivablePointBonusCount.Value;

        if(this.receivablePointBonusCount > 0)
        {
            receiveAllPointBonusesButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
            receiveAllPointBonusesButton.EnableButton();
        }
        else
        {
            receiveAllPointBonusesButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
            receiveAllPointBonusesButton.DisableButton();
        }
    }

    void UpdatePagination()
    {
        // Skipped entirely when no pagination view model is assigned, so the title then comes only
        // from Initialize.
        if (paginationViewModel != null)
        {
            if (string.IsNullOrEmpty(title))
            {
                pointBonusTitle.text = string.Format(AppLocalization.Dictionary.EventPointBonusListTitle, CurrentPage);
            }

            var pagination = new Pagination();
            pagination.TotalPages = totalPagesCount;
            pagination.CurrentPage = CurrentPage;

            paginationViewModel.BindEntityToView(pagination);
            paginationButton.UpdateByPagination(pagination);
        }
    }

    /// <summary>
    /// Instantiates a row per bonus, then appends the footer as the last widget. selectItem keeps
    /// the first achieved row not yet received, and lastAchievedItem keeps the last achieved row in
    /// list order. Example: with thresholds 100, 200 and 300, 250 points and 100 received, rows 100
    /// and 200 are achieved and focus goes to 200. If both were received, focus still falls on 200
    /// as the last achieved row, and with none achieved no row is focused.
    /// </summary>
    void UpdateView()
    {
        UpdateReceiveAllButton();
        UpdatePagination();

        var widgets = new List<UIWidget>();
        PointBonusScrollViewItem selectItem = null;
        PointBonusScrollViewItem lastAchievedItem = null;

        foreach (var pointBonus in pointBonuses)
        {
            // 初回のみ表示が有効かつ 2ページめ以降
            if (pointBonus.FirstOnly && CurrentPage > 1) continue;

            // Rows are parented to this view, while the footer goes under the scroll view.
            var pointBonusScrollViewItem = GameObjectUtil.CreateGameObject(pointBonusScrollViewItemPrefab.gameObject, gameObject).GetComponent<PointBonusScrollViewItem>();
            pointBonusScrollViewItem.Initialize(userPoint, pointBonus, receivedPointBonusMap, assetDictionary, pointSuffix);
            // Copies the handler set at build time, so assigning ReceiveItem later does not reach
            // rows that already exist.
            pointBonusScrollViewItem.OnClickReceiveButton = ReceiveItem;

            if (pointBonusScrollViewItem.IsAchieved)
            {
                lastAchievedItem = pointBonusScrollViewItem;

                if (!pointBonusScrollViewItem.IsReceived 
                    && selectItem == null)
                {
                    selectItem = pointBonusScrollViewItem;
                }
            }

            UIWidget widget = pointBonusScrollViewItem.GetComponent<UIWidget>();
            widgets.Add(widget);
        }

        // 末尾のテキスト
        UIWidget lastWidget = GameObjectUtil.CreateGameObject(pointBonusScrollViewLastItemPrefab.gameObject, pointBonusScrollView.gameObject).GetComponent<UIWidget>();
        widgets.Add(lastWidget);

        UIWidget selectedWidget = null;

        if (selectItem != null)
        {
            selectedWidget = selectItem.GetComponent<UIWidget>();
        }
        else if (lastAchievedItem != null)
        {
            selectedWidget = lastAchievedItem.GetComponent<UIWidget>();
        }

        pointBonusScrollView.Initialize(widgets, selectedWidget);
    }

    public void OnMoveNextPage()
    {
        // Only asks for the next page; on page 3 of 3, or with no ReloadPage handler, nothing
        // happens.
        if (CurrentPage < totalPagesCount
            && ReloadPage != null)
        {
            ReloadPage(CurrentPage + 1);
        }
    }

    public void OnMovePreviousPage()
    {
        // Page 1 is the lower bound.
        if (CurrentPage > 1
            && ReloadPage != null)
        {
            ReloadPage(CurrentPage - 1);
        }
    }

    public void OnReceiveAllItems()
    {
        // Forwards the current page number to the owner's handler, if one is set.
        if(ReceiveAllItems != null)
        {
            ReceiveAllItems(CurrentPage);
        }
    }
}
