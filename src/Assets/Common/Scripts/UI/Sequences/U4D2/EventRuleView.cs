/*
 * Shows event rule images one page at a time, with swipes and arrow buttons moving between pages
 * and a button opening the full rules URL in the browser.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class EventRuleView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Event/Normal/EventRulePopupView"); }
    }

    [SerializeField] private UITexture imageTexture;
    [SerializeField] private SwipeEventListener swipeEventListener;
    [SerializeField] private ArrowButton arrowButton;
    [SerializeField] private UILabel currentPageInTotalLabel;

    private string ruleUrl;
    private Dictionary<string, Asset> assetDictionary;
    private List<string> imageAssetCodes;
    private int totalPage;
    private int currentPage;

    public void Initialize(List<string> imageAssetCodes, Dictionary<string, Asset> assetDictionary, string ruleUrl)
    {
        this.ruleUrl = ruleUrl;
        this.assetDictionary = assetDictionary;
        this.imageAssetCodes = imageAssetCodes;
        // Pages run from 0 to totalPage minus 1; the list needs at least one image code, since
        // UpdatePage reads index 0.
        totalPage = imageAssetCodes.Count;
        currentPage = 0;
        // The swipe listener takes next then previous, while the arrow button takes previous then
        // next.
        swipeEventListener.Initialize(OnClickNextPage, OnClickPreviousPage);
        arrowButton.Initialize(OnClickPreviousPage, OnClickNextPage);
        UpdatePage();
    }

    public void OnClickMoreDetail()
    {
        BrowserService.SharedInstance.OpenURL(ruleUrl, null, true);
    }

    public void OnClickPreviousPage()
    {
        // Moves stop at the first and last page instead of wrapping.
        if (currentPage > 0)
        {
            currentPage--;
            UpdatePage();
        }
    }

    public void OnClickNextPage()
    {
        if (currentPage < totalPage - 1)
        {
            currentPage++;
            UpdatePage();
        }
    }

    private void UpdatePage()
    {
        UIUtil.TrySetTexture(imageTexture, assetDictionary, imageAssetCodes[currentPage]);
        arrowButton.UpdateByIndex(currentPage, totalPage);
        // The label shows a one-based page: with three images at index 0 it formats 1 and 3.
        UIUtil.TrySetText(currentPageInTotalLabel, string.Format(AppLocalization.Dictionary.RatioFormat, currentPage + 1, totalPage));
    }
}
