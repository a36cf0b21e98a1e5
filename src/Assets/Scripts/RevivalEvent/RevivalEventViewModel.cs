/*
 * After base binding, passes the event info to an optional nested view. It then shows the event
 * period as two formatted dates joined by a range format and wrapped in a preview-period format.
 */
using GameKit;
using UnityEngine;

public class RevivalEventViewModel : RevivalEventViewModelBase
{
    [SerializeField]
    EventInfoViewModel eventInfoViewModel;

    [SerializeField]
    UILabel eventPeriodLabel;

    protected override void AfterBindEntityToView()
    {
        if (eventInfoViewModel != null)
        {
            eventInfoViewModel.BindEntityToView(assetDictionary, entity.EventInfo);
        }

        // The start date is formatted with its year; the end date shows only month and day.
        var eventPeriodText = string.Format(AppLocalization.Dictionary.RangeDashFormat,
            TextUtil.DateTimeFormatYYYYMMddZeroSuppress(Entity.EventInfo.BeganAt),
            TextUtil.DateTimeFormatMMddZeroSuppress(Entity.EventInfo.EndedAt));

        eventPeriodLabel.TrySetText(string.Format(AppLocalization.Dictionary.RevivalEventPreviewPeriodFormat, eventPeriodText));
    }
}
