/*
 * One row of a point bonus list. It shows the point threshold, its reward, an optional show-limit
 * note and a receive button whose state follows the player's points and received flags. Initialize
 * stores the inputs and draws the row once, and a tap on the button is forwarded to
 * OnClickReceiveButton with the row itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class PointBonusScrollViewItem : MonoBehaviour
{
    [SerializeField]
    UILabel point = null;
    [SerializeField]
    UILabel pageOnlyMessageLabel = null;
    [SerializeField]
    UILabel pointSuffixLabel = null;
    [SerializeField]
    NavigationButton navigationButton = null;
    [SerializeField]
    ContentViewModel contentViewModel = null;

    int userPoint;
    string pointSuffix;
    ReceivedPointBonusMap receivedPointBonusMap;
    Dictionary<string, Asset> assetDictionary;


    public PointBonus PointBonus { get; set; }

    public Action<PointBonusScrollViewItem> OnClickReceiveButton { get; set; }

    public bool IsAchieved
    {
        // Reached when the threshold is at most the player's points; with 500 points a 300
        // threshold is achieved and an 800 threshold is not.
        get { return PointBonus.Point <= userPoint; }
    }

    public bool IsReceived
    {
        // Keyed by the point threshold; a missing key counts as not received.
        get { return receivedPointBonusMap.ContainsKey(PointBonus.Point) && receivedPointBonusMap[PointBonus.Point]; }
    }


    public void Initialize(int userPoint, PointBonus pointBonus, ReceivedPointBonusMap receivedPointBonusMap, Dictionary<string, Asset> assetDictionary, string pointSuffix = null)
    {
        this.userPoint = userPoint;
        this.pointSuffix = pointSuffix;
        PointBonus = pointBonus;
        this.receivedPointBonusMap = receivedPointBonusMap;
        this.assetDictionary = assetDictionary;


        UpdateView();
    }

    /// <summary>
    /// The button starts disabled. Received rows show the blue already-received label and stay
    /// disabled, achieved rows not yet received turn yellow and are enabled, and rows not yet
    /// reached keep the disabled state with the prefab's label. Received is checked first, so a
    /// received row is never enabled again.
    /// </summary>
    void UpdateView()
    {
        //受け取りボタンを無効にする
        navigationButton.DisableButton();
        UIUtil.TrySetActive(pageOnlyMessageLabel, false);

        //初の表示回数限定かどうか
        if (PointBonus.FirstOnly)
        {
            UIUtil.TrySetActive(pageOnlyMessageLabel, true);
            // First-only rows use the same message with a count of 1.
            UIUtil.TrySetText(pageOnlyMessageLabel, string.Format(AppLocalization.Dictionary.EventPointBonusPageOnlyMessageFormat, 1));
        }
        //表示回数限定かどうか
        else if (PointBonus.OnlyPage > 0)
        {
            UIUtil.TrySetActive(pageOnlyMessageLabel, true);
            UIUtil.TrySetText(pageOnlyMessageLabel, string.Format(AppLocalization.Dictionary.EventPointBonusPageOnlyMessageFormat, PointBonus.OnlyPage));
        }

        if (IsReceived)
        {
            navigationButton.Label.text = AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle;
            navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
        }
        else if (IsAchieved)
        {
            navigationButton.Label.text = AppLocalization.Dictionary.EventReceiveButtonTitle;
            navigationButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
            navigationButton.EnableButton();
        }

        UIUtil.TrySetText(point, TextUtil.NumberFormat(PointBonus.Point));

        // An empty suffix leaves the label as it is in the prefab.
        if (!string.IsNullOrEmpty(pointSuffix))
        {
            UIUtil.TrySetText(pointSuffixLabel, pointSuffix);
        }

        if (PointBonus.Content != null)
        {
            contentViewModel.BindEntityToView(assetDictionary, PointBonus.Content);
        }
    }

    public void OnClickReceive()
    {
        // Does nothing when no handler is set.
        if (OnClickReceiveButton != null)
        {
            OnClickReceiveButton(this);
        }
    }
}
