/*
 * Builds a horizontal carousel of quest categories and keeps its look in step with scrolling.
 * Initialize first destroys background textures left under backgroundParent, then creates one item
 * per category under the scroll view and pairs it with the user record for the same category id.
 * It gives the widget list to the centering scroll view, preset to the category of the last user
 * record. From then on the scroll view reports position changes to OnChangeScrollPosition, which
 * updates every item and the arrow buttons, and the arrow buttons page the scroll view one step at
 * a time.
 */
using System.Collections.Generic;

using System;
using GameKit;

using UnityEngine;

public class QuestCategoryListView : MonoBehaviour
{
    [SerializeField]
    private LimitedCenteringScrollView scrollView;

    [SerializeField]
    private QuestCategoryListViewItem itemPrefab;

    [SerializeField]
    private GameObject backgroundParent;

    [SerializeField]
    private ArrowButton arrowButton;

    /// <summary>
    /// Null until Initialize runs, and OnChangeScrollPosition does nothing while it is null. Its
    /// order matches the order of the widgets given to the scroll view.
    /// </summary>
    private List<QuestCategoryListViewItem> items;
    public QuestCategoryListViewItem CurrentItem
	{
		get
		{
			// Reads the centered item from the child GridSheet on every access rather than from
			// items, so it throws if there is no GridSheet or no center item.
			var grid = GetComponentInChildren<GridSheet>();
			return grid.CurrentCenterItem.GetComponent<QuestCategoryListViewItem>();
		}
	}

    public void Initialize(List<QuestCategory> questCategories, List<UserQuestCategory> userQuestCategories, Dictionary <string, Asset> assetDictionary, Action<QuestCategory, UserQuestCategory> onClickCategory)
    {
        // Each item moves its background texture under backgroundParent, so textures from an
        // earlier Initialize would otherwise pile up; Unity's Destroy takes effect at the end of
        // the frame.
        ClearBackgroundTextures();
        items = new List<QuestCategoryListViewItem>();
        var widgets = new List<UIWidget>();
        // The last user record counts as the most recently opened. With records for category ids 3
        // then 7, the carousel starts on category 7. An empty list gives -1, so unless a category
        // has id -1 no widget is preset and null is passed on.
        int recentlyOpenedCategoryId = userQuestCategories.Count > 0 ? userQuestCategories[userQuestCategories.Count - 1].CategoryId : -1;
        UIWidget recentlyOpenedWidget = null;
        foreach (QuestCategory questCategory in questCategories)
        {
            // A null result means the user has no record for this category.
            UserQuestCategory userQuestCategory = getUserQuestCategoryFromCategoryId(userQuestCategories, questCategory.Id);

            // Instantiate
            GameObject go = GameKit.GameObjectUtil.CreateGameObject(itemPrefab.gameObject, scrollView.gameObject);
            QuestCategoryListViewItem item = go.GetComponent<QuestCategoryListViewItem>();
            UIWidget widget = go.GetComponent<UIWidget>();

            // Initialize
            Action<QuestCategory, UserQuestCategory> onClick = (userQuestCategory != null) ? onClickCategory : null;
            item.Initialize(backgroundParent, questCategory, userQuestCategory, assetDictionary, onClick);

            items.Add(item);
            widgets.Add(widget);
            if (questCategory.Id == recentlyOpenedCategoryId)
            {
                recentlyOpenedWidget = widget;
            }
        }

        scrollView.Initialize(widgets, recentlyOpenedWidget);
        // The callback is assigned after scrollView.Initialize, so it only receives positions
        // reported after that call.
        scrollView.OnChangeScrollPosition = OnChangeScrollPosition;

        // 左右端にあるクエストカテゴリへの矢印ボタンの初期化
        arrowButton.Initialize(OnClickLeftButton, OnClickRightButton);
    }

    /// <summary>
    /// Linear search that returns the first record whose CategoryId matches, or null when none
    /// matches or the list is empty.
    /// </summary>
    private static UserQuestCategory getUserQuestCategoryFromCategoryId(List<UserQuestCategory> uqcs, int categoryId)
    {
        foreach (var uqc in uqcs)
        {
            if (uqc.CategoryId == categoryId)
            {
                return uqc;
            }
        }

        return (null);
    }

    private void ClearBackgroundTextures()
    {
        foreach (Transform transform in backgroundParent.transform)
        {
            Destroy(transform.gameObject);
        }
    }

    private void OnChangeScrollPosition(Vector2 position)
    {
        if (items != null)
        {
            foreach (var item in items)
            {
                item.UpdateScrollPosition(position);
            }

            // 左右端にあるクエストカテゴリへの矢印ボタンの有効/無効制御
            arrowButton.UpdateByIndex(scrollView.CurrentCenterItemIndex, items.Count);
        }
    }

    public void OnClickLeftButton()
    {
        scrollView.PagingPrevious();
    }

    public void OnClickRightButton()
    {
        scrollView.PagingNext();
    }
}
