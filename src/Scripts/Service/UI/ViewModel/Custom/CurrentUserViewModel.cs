/*
 * Binds the current User to header labels and gauges. BindEntityToView writes every stat, fills
 * the AP and experience gauges as ratios and shows LP as five sprites. It then runs
 * UpdatePerInterval once and hands it to a CallBackPerInterval component set to interval 1, so the
 * recovery countdowns keep refreshing. UpdatePerInterval shows the time left until 300 seconds
 * after the last LP update and 60 seconds after the last AP update, or clears each label once that
 * moment has passed.
 */
using UnityEngine;
using GameKit;
using System.Collections.Generic;
using System;

public class CurrentUserViewModel : SingletonEntityViewModel<CurrentUserViewModel>
{
    [SerializeField] private UILabel Name;
    [SerializeField] private UILabel AP;
    [SerializeField] private UILabel MaxAp;
    [SerializeField] private UILabel APUpdatedAt;
    [SerializeField] private UILabel LP;
    [SerializeField] private UILabel MaxLP;
    [SerializeField] private UILabel LPUpdatedAt;
    [SerializeField] private UILabel Level;
    [SerializeField] private UILabel Exp;
    [SerializeField] private UILabel NextLevelExp;
    [SerializeField] private UILabel LoggedOn;
    [SerializeField] private UILabel ProducePoint;
    [SerializeField] private UILabel Coin;

    [SerializeField] private UILabel LPRecoveryTime;
    [SerializeField] private UILabel APRatio;
    [SerializeField] private UILabel APRecoveryTime;

    [SerializeField] private UISprite apGauge;
    [SerializeField] private List<UISprite> lpGaugeItems;
    [SerializeField] private UISprite horizontalExpGauge;


    public override void BindEntityToView()
    {
        var current = Entity as User;
        // A missing or non-User entity leaves every label as it was and sets up no repeating
        // callback.
        if (current == null)
        {
            return;
        }

        UIUtil.TrySetText(Name, current.Name);
        UIUtil.TrySetText(AP, current.Ap);
        UIUtil.TrySetText(MaxAp, current.MaxAp);
        UIUtil.TrySetText(APUpdatedAt, current.ApUpdatedAt.ToString());
        UIUtil.TrySetText(LP, current.Lp);
        UIUtil.TrySetText(MaxLP, current.MaxLp);
        UIUtil.TrySetText(LPUpdatedAt, current.LpUpdatedAt.ToString());
        UIUtil.TrySetText(Level, current.Level);
        UIUtil.TrySetText(Exp, current.Exp);
        UIUtil.TrySetText(NextLevelExp, current.NextLevelExp);
        UIUtil.TrySetText(LoggedOn, current.LoggedOn.ToString());
        UIUtil.TrySetText(ProducePoint, TextUtil.NumberFormat(current.ProducePoint));
        UIUtil.TrySetText(Coin, TextUtil.NumberFormat(current.Coin));

        UIUtil.TrySetText(APRatio, string.Format("{0}/{1}", current.Ap, current.MaxAp));

        // Float division: Ap 30 and MaxAp 60 give 0.5; MaxAp 0 gives infinity or NaN rather than
        // an exception.
        apGauge.fillAmount = (float)current.Ap / (float)current.MaxAp;

        // Applied only with exactly five sprites; Lp 3 shows sprites 0 to 2 and hides 3 and 4, and
        // Lp of 5 or more shows all of them.
        if (lpGaugeItems != null && lpGaugeItems.Count == 5)
        {
            for (int i = 0; i < lpGaugeItems.Count; i++)
            {
                lpGaugeItems[i].gameObject.SetActive(i < current.Lp);
            }
        }
        // Example: Exp 40 and NextLevelExp 160 give 0.25.
        horizontalExpGauge.fillAmount = (float)current.Exp / (float)current.NextLevelExp;

        UpdatePerInterval();

        var callBackPerInterval = ComponentUtil.GetComponent<CallBackPerInterval>(this.gameObject);
        callBackPerInterval.Interval = 1;
        // Assignment, not +=, so rebinding replaces any earlier callback on this component.
        callBackPerInterval.Callback = UpdatePerInterval;
        callBackPerInterval.Doing = true;
    }

    private void UpdatePerInterval()
    {
        var current = Entity as User;
        if (current == null)
        {
            return;
        }

        var time = current.LpUpdatedAt;
        // Example: LP updated at 10:00:00 with the time now 10:02:30 leaves 2 minutes 30 seconds,
        // passed as {0} and {1}.
        var addedTime = time.AddSeconds(300);

        if (addedTime > DateTime.Now)
        {
            var resultTime = addedTime - DateTime.Now;
            UIUtil.TrySetText(LPRecoveryTime, string.Format(AppLocalization.Dictionary.LPRecoveryTime, resultTime.Minutes, resultTime.Seconds));
        }
        else
        {
            UIUtil.TrySetText(LPRecoveryTime, string.Empty);
        }

        var apTime = current.ApUpdatedAt;
        // Example: AP updated at 10:00:00 with the time now 10:00:45 leaves 0 minutes 15 seconds.
        var apAddedTime = apTime.AddSeconds(60);

        if (apAddedTime > DateTime.Now)
        {
            var resultTime = apAddedTime - DateTime.Now;
            UIUtil.TrySetText(APRecoveryTime, string.Format(AppLocalization.Dictionary.APRecoveryTime, resultTime.Minutes, resultTime.Seconds));
        }
        else
        {
            UIUtil.TrySetText(APRecoveryTime, string.Empty);
        }
    }
}
