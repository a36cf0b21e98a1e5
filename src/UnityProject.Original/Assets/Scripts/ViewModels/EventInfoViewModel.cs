/*
 * Completes the event info view after the base binding. It sets the background texture, a period
 * label whose date depends on whether the event has finished, and a term name derived from the
 * event's end time.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;


public class EventInfoViewModel : EventInfoViewModelBase
{
    [SerializeField]
    private UITexture Background;
    [SerializeField]
    private UILabel PeriodLabel;
    [SerializeField]
    private UILabel TermName;

    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetTexture(Background, assetDictionary, entity.BackgroundAssetCode);

        // A finished event shows when it leaves display; a running one shows when it ends.
        if (entity.IsFinished())
        {
            UIUtil.TrySetText(PeriodLabel, string.Format(AppLocalization.Dictionary.EventDisplayFinishedDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.DisplayFinishedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.DisplayFinishedAt)));
        }
        else
        {
            UIUtil.TrySetText(PeriodLabel, string.Format(AppLocalization.Dictionary.EventEndDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.EndedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.EndedAt)));
        }

        // Always derived from EndedAt, even for a finished event.
        UIUtil.TrySetText(TermName, TermUtil.TermName(entity.EndedAt));
    }
}
