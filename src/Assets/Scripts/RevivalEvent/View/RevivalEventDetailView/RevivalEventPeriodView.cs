/*
 * Period dialog: one line gives the challenge start and end, and a scroll list holds one calendar
 * month item per Calendar entry, each marked against CurrentAt.
 */
using System.Collections.Generic;

using UnityEngine;

using GameKit;

public class RevivalEventPeriodView : TweenView {
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/RevivalEvent/RevivalEventPeriodView"); } }

    [SerializeField]
    UILabel period;

    [SerializeField]
    ListScrollView scrollView;

    [SerializeField]
    RevivalEventPeriodScrollViewItem revivalEventPeriodScrollViewItemPrefab;

    public void Initialize(RevivalEventChallengeDaysInfo challengeDaysInfo) {
        string endedAt;
        // The year is shown on the end date only when it differs from the start's year.
        if (challengeDaysInfo.BeganAt.Year == challengeDaysInfo.EndedAt.Year) {
            endedAt = TextUtil.DateTimeFormatMMddZeroSuppress(challengeDaysInfo.EndedAt);
        } else {
            endedAt = TextUtil.DateTimeFormatYYYYMMddZeroSuppress(challengeDaysInfo.EndedAt);
        }

        string periodText = string.Format(AppLocalization.Dictionary.RangePeriodDashFormat,
            TextUtil.DateTimeFormatYYYYMMddZeroSuppress(challengeDaysInfo.BeganAt),
            TextUtil.DateTimeFormatHHmmZeroFill(challengeDaysInfo.BeganAt),
            endedAt,
            TextUtil.DateTimeFormatHHmmZeroFill(challengeDaysInfo.EndedAt));
        periodText = AppLocalization.Dictionary.RevivalEventChallengePeriodPrefix + periodText;

        UIUtil.TrySetText(period, periodText);

        List<UIWidget> scrollItems = new List<UIWidget>();
        // One item per Calendar entry in enumeration order; pair.Value is that month's list of
        // days.
        foreach (var pair in challengeDaysInfo.Calendar) {
            var item = GameObjectUtil.CreateGameObject(revivalEventPeriodScrollViewItemPrefab.gameObject, this.gameObject).GetComponent<RevivalEventPeriodScrollViewItem>();
            item.Initialize(pair.Value, challengeDaysInfo.CurrentAt);
            // The scroll view is built from each item's UIWidget.
            scrollItems.Add(item.gameObject.GetComponent<UIWidget>());
        }
        scrollView.Initialize(scrollItems);
    }
}
