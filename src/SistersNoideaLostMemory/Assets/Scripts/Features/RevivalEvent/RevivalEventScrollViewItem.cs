/*
 * Fills one revival-event list row with the event period, the campaign banner, a participation
 * status and the claimed-bonus ratio. Taps on its detail button are reported to the caller with
 * the stored event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RevivalEventScrollViewItem : MonoBehaviour
{
    [SerializeField]
    UILabel period;
    [SerializeField]
    UILabel joinCount;
    [SerializeField]
    UILabel receiveRatio;
    [SerializeField]
    CampaignViewModel campaignViewModel;

    RevivalEvent revivalEvent;
    Action<RevivalEvent> onClickDetail;

    public void Initialize(RevivalEvent revivalEvent, RevivalEventUser revivalEventUser, Campaign campaign, Dictionary<string, Asset> assetDictionary, Action<RevivalEvent> onClickDetail)
    {
        this.revivalEvent = revivalEvent;
        this.onClickDetail = onClickDetail;
        UIUtil.TrySetText (this.period, string.Format (AppLocalization.Dictionary.RangeDashFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress (revivalEvent.EventInfo.BeganAt), TextUtil.DateTimeFormatMMddZeroSuppress (revivalEvent.EventInfo.EndedAt)));
        if (campaign != null) {
            campaignViewModel.BindEntityToView(assetDictionary, campaign);
        }
        // Defaults for a player with no user record are a count of zero and a dash for the ratio.
        // The block below overwrites them when revivalEventUser is present.
        UIUtil.TrySetText(joinCount, string.Format(AppLocalization.Dictionary.CountFormat, 0));
        UIUtil.TrySetText(receiveRatio, "-");

        if (revivalEventUser != null) {
            // Shows claimed bonuses over the event's total. For example, 3 claimed out of 10 fills
            // RatioFormat with 3 and 10.
            UIUtil.TrySetText (this.receiveRatio, string.Format (AppLocalization.Dictionary.RatioFormat, revivalEventUser.ReceivedBonusCount, revivalEvent.PointBonusCount));
            // An active run shows a status text in place of the challenge count.
            if (revivalEventUser.Active) {
                UIUtil.TrySetText (this.joinCount, AppLocalization.Dictionary.RevivalEventStatusActive);
            } else {
                UIUtil.TrySetText (this.joinCount, string.Format (AppLocalization.Dictionary.CountFormat, revivalEventUser.ChallengeCount));
            }
        }
    }

    public void OnClickDetail()
    {
        if (this.onClickDetail != null) {
            this.onClickDetail.Invoke (this.revivalEvent);
        }
    }
}
