/*
 * Fills the event detail panel. It binds the league user, the event user and the event user's
 * grade to their view models. It then writes the event's end date and time, each zero-filled, into
 * the period label.
 */
using System.Collections.Generic;

public class DrefesEventDetailView : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private DrefesLeagueUserViewModel drefesLeagueUserViewModel;

    [UnityEngine.SerializeField]
    private DrefesEventUserViewModel drefesEventUserViewModel;

    [UnityEngine.SerializeField]
    private DrefesEventGradeViewModel drefesEventGradeViewModel;

    [UnityEngine.SerializeField]
    private UILabel periodLabel;

    public void Initialize(DrefesEvent drefesEvent, DrefesEventUser drefesEventUser, DrefesLeagueUser drefesLeagueUser, Dictionary<string, Asset> assetDictionary)
    {
        // The league user is optional, and binding is skipped when it or its view model is null.
        // The event user is dereferenced directly to reach its grade, so it must not be null.
        if (drefesLeagueUser != null && drefesLeagueUserViewModel != null)
        {
            drefesLeagueUserViewModel.BindEntityToView(assetDictionary, drefesLeagueUser);
        }
        drefesEventUserViewModel.BindEntityToView(assetDictionary, drefesEventUser);
        drefesEventGradeViewModel.BindEntityToView(assetDictionary, drefesEventUser.DrefesEventGrade);
        string text = string.Format(AppLocalization.Dictionary.DrefesEventPeriodUntilFormat, TextUtil.DateTimeFormatYYYYMMddZeroFill(drefesEvent.EndedAt), TextUtil.DateTimeFormatHHmmZeroFill(drefesEvent.EndedAt));
        GameKit.UIUtil.TrySetText(periodLabel, text);
    }
}
