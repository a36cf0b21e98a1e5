/*
 * Formats the DrefesEvent period label after the base binding, choosing which date to show from
 * the event's current phase.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class DrefesEventViewModel : DrefesEventViewModelBase
{
    [SerializeField]
    private UILabel PeriodLabel;

    protected override void AfterBindEntityToView()
    {
        // During the application or battle period the label shows the event's end; otherwise it
        // shows when the event leaves display. Both are written as a zero-suppressed date plus a
        // zero-filled hour and minute.
        if (entity.InApplicationPeriod || entity.InBattlePeriod)
        {
            UIUtil.TrySetText(PeriodLabel, string.Format(AppLocalization.Dictionary.EventEndDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.EndedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.EndedAt)));
        }
        else
        {
            UIUtil.TrySetText(PeriodLabel, string.Format(AppLocalization.Dictionary.EventDisplayFinishedDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.DisplayFinishedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.DisplayFinishedAt)));
        }
    }
}
