/*
 * Shows one page of point bonuses as a scroll list, with pagination arrows and a receive-all
 * button. Initialize stores the page data, hooks the arrows and builds the list through
 * UpdateView. Each bonus becomes one item, a trailing item is appended, and the scroll targets the
 * first achieved but unreceived bonus, or else the last achieved one. This class does not load
 * pages or receive rewards itself. The arrows and receive-all button only raise ReloadPage and
 * ReceiveAllItems with a page number, and each item's button raises ReceiveItem.
 */
using System;
using System.Collections.Generic;

public class DrefesEventPointBonusView : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UILabel pointBonusTitle;

    [UnityEngine.SerializeField]
    private ListScrollView pointBonusScrollView;

    [UnityEngine.SerializeField]
    private PaginationViewModel paginationViewModel;

    [UnityEngine.SerializeField]
    private ArrowButton paginationButton;

    [UnityEngine.SerializeField]
    private NavigationButton receiveAllPointBonusesButton;

    [UnityEngine.SerializeField]
    private PointBonusScrollViewItem pointBonusScrollViewItemPrefab;

    [UnityEngine.SerializeField]
    private UIWidget pointBonusScrollViewLastItemPrefab;

    private int userPoint;

    private ReceivedPointBonusMap receivedPointBonusMap;

    private int totalPagesCount;

    /// <summary>
    /// Drives the receive-all button state; it can be replaced later through
    /// UpdateReceiveAllButton.
    /// </summary>
    private int receivablePointBonusCount;

    private List<PointBonus> pointBonuses;

    private Dictionary<string, Asset> assetDictionary;

    public int CurrentPage { get; private set; }

    /// <summary>
    /// Copied into each item when the items are built, so it must be set before Initialize to reach
    /// them.
    /// </summary>
    public Action<PointBonusScrollViewItem> ReceiveItem { get; set; }

    public Action<int> ReceiveAllItems { get; set; }

    public Action<int> ReloadPage { get; set; }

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

    /// <summary>
    /// A non-null argument replaces the stored count, and null reuses it. A positive count makes
    /// the button yellow and enabled; zero or a negative count makes it gray and disabled.
    /// </summary>
    public void UpdateReceiveAllButton(int? receivablePointBonusCount = null)
    {
        if (receivablePointBonusCount.HasValue)
        {
            this.receivablePointBonusCount = receivablePointBonusCount.Value;
        }
        if (this.receivablePointBonusCount > 0)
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

    private void UpdatePagination()
    {
        // The list title is formatted with the current page number.
        pointBonusTitle.text = string.Format(AppLocalization.Dictionary.DrefesEventPointBonusListTitle, CurrentPage);
        Pagination pagination = new Pagination();
        pagination.TotalPages = totalPagesCount;
        pagination.CurrentPage = CurrentPage;
        paginationViewModel.BindEntityToView(pagination);
        paginationButton.UpdateByPagination(pagination);
    }

    private void UpdateView()
    {
        UpdateReceiveAllButton();
        UpdatePagination();
        List<UIWidget> list = new List<UIWidget>();
        PointBonusScrollViewItem pointBonusScrollViewItem = null;
        PointBonusScrollViewItem pointBonusScrollViewItem2 = null;
        foreach (PointBonus pointBonuse in pointBonuses)
        {
            // Bonuses marked FirstOnly are listed only on page 1.
            if (pointBonuse.FirstOnly && CurrentPage != 1)
            {
                continue;
            }
            PointBonusScrollViewItem component = GameKit.GameObjectUtil.CreateGameObject(pointBonusScrollViewItemPrefab.gameObject, base.gameObject).GetComponent<PointBonusScrollViewItem>();
            component.Initialize(userPoint, pointBonuse, receivedPointBonusMap, assetDictionary);
            component.OnClickReceiveButton = ReceiveItem;
            // The first variable keeps the first achieved item not yet received. The second is
            // overwritten on every achieved item, so it ends as the last achieved one.
            if (component.IsAchieved)
            {
                pointBonusScrollViewItem2 = component;
                if (!component.IsReceived && pointBonusScrollViewItem == null)
                {
                    pointBonusScrollViewItem = component;
                }
            }
            UIWidget component2 = component.GetComponent<UIWidget>();
            list.Add(component2);
        }
        // Regular items are created under this object, but this trailing item is created under the
        // scroll view. It is appended even when the page has no bonuses.
        UIWidget component3 = GameKit.GameObjectUtil.CreateGameObject(pointBonusScrollViewLastItemPrefab.gameObject, pointBonusScrollView.gameObject).GetComponent<UIWidget>();
        list.Add(component3);
        // Stays null when no item is achieved, and null is then passed to the scroll view.
        UIWidget primaryTarget = null;
        if (pointBonusScrollViewItem != null)
        {
            primaryTarget = pointBonusScrollViewItem.GetComponent<UIWidget>();
        }
        else if (pointBonusScrollViewItem2 != null)
        {
            primaryTarget = pointBonusScrollViewItem2.GetComponent<UIWidget>();
        }
        pointBonusScrollView.Initialize(list, primaryTarget);
    }

    public void OnMoveNextPage()
    {
        // Stops at the last page; with no ReloadPage set, the tap is ignored.
        if (CurrentPage < totalPagesCount && ReloadPage != null)
        {
            ReloadPage(CurrentPage + 1);
        }
    }

    public void OnMovePreviousPage()
    {
        // Stops at page 1; with no ReloadPage set, the tap is ignored.
        if (CurrentPage > 1 && ReloadPage != null)
        {
            ReloadPage(CurrentPage - 1);
        }
    }

    public void OnReceiveAllItems()
    {
        if (ReceiveAllItems != null)
        {
            ReceiveAllItems(CurrentPage);
        }
    }
}
