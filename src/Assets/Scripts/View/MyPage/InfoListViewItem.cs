/*
 * One row of the notice list: Initialize stores the info and the click callback and fills the
 * title, the tag, the publish date and time, and the elapsed time. OnClickItem passes the row
 * itself to the callback, so Initialize must come first.
 */
using System;
using UnityEngine;

public class InfoListViewItem : MonoBehaviour
{
    #region SerializeField
    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel publishedAt;

    [SerializeField]
    UILabel tagSeparator;

    [SerializeField]
    UILabel tagText;

    [SerializeField]
    UILabel elapsedTime;
    #endregion

    Action<InfoListViewItem> onClickItem;

    public OfficialSiteInfo Info { get; private set; }

    public void Initialize(OfficialSiteInfo info, Action<InfoListViewItem> onClickItem)
    {
        this.Info = info;
        this.onClickItem = onClickItem;

        // The tag and its separator are hidden together whenever TagText is null or empty.
        if (string.IsNullOrEmpty(this.Info.TagText))
        {
            GameKit.UIUtil.TrySetActive(tagSeparator, false);
            GameKit.UIUtil.TrySetActive(tagText, false);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(tagSeparator, true);
            GameKit.UIUtil.TrySetActive(tagText, true);
        }

        GameKit.UIUtil.TrySetText(tagText, this.Info.TagText);
        GameKit.UIUtil.TrySetText(title, this.Info.Title);
        // The date and time are joined with a single space into one label.
        GameKit.UIUtil.TrySetText(publishedAt, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(this.Info.PublishedAt) + " " + TextUtil.DateTimeFormatHHmmZeroFill(this.Info.PublishedAt));
        // The elapsed time is computed once, against TimeService's current time at Initialize, and
        // is not refreshed afterwards.
        GameKit.UIUtil.TrySetText(elapsedTime, TextUtil.TimeSpanFormatElapsedTime(this.Info.PublishedAt, GameKit.Service<TimeService>.SharedInstance.CurrentTime));
    }

    public void OnClickItem()
    {
        this.onClickItem(this);
    }
}
