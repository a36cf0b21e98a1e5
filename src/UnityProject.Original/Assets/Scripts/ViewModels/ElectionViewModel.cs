/*
 * After the base binding, writes two end-time labels for an election. One shows when ticket
 * distribution finishes and the other when the election ends. Both use the localized end-date
 * format with a zero-suppressed date and a zero-filled hour and minute.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class ElectionViewModel : ElectionViewModelBase
{
    [SerializeField]
    private UILabel distributionTicketPeriodLabel;
    [SerializeField]
    private UILabel periodLabel;

    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetText(distributionTicketPeriodLabel, string.Format(AppLocalization.Dictionary.EventEndDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.DistributionTicketFinishedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.DistributionTicketFinishedAt)));
        UIUtil.TrySetText(periodLabel, string.Format(AppLocalization.Dictionary.EventEndDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(entity.EndedAt), TextUtil.DateTimeFormatHHmmZeroFill(entity.EndedAt)));
    }
}
