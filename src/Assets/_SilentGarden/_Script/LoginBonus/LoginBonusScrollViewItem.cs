/*
 * A scroll list row that binds a login bonus to its view model, shows a localized day title, and
 * hands the bonus and day back when read is clicked.
 */
using System;
using UnityEngine;

public class LoginBonusScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private LoginBonusViewModel loginBonusViewModel;
    [SerializeField]
    private UILabel dayLabel;

    private LoginBonus loginBonus;
    private int day;

    private Action<LoginBonus, int> onClickRead;

    public void Initialize(LoginBonus loginBonus, int day, Action<LoginBonus, int> onClickRead)
    {
        this.loginBonus = loginBonus;
        this.day = day;
        this.onClickRead = onClickRead;

        loginBonusViewModel.BindEntityToView(loginBonus);
        GameKit.UIUtil.TrySetText(dayLabel, string.Format(AppLocalization.Dictionary.LoginBonusDayTitleFormat, day));
    }

    public void OnClickRead()
    {
        if (onClickRead != null)
        {
            onClickRead(loginBonus, day);
        }
    }
}
