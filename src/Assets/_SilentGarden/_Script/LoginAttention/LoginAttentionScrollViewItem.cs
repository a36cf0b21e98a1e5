/*
 * A scroll list row that shows a localized day title and reports its day number when read is
 * clicked.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LoginAttentionScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private UILabel dayLabel;

    private int day;

    private Action<int> onClickRead;

    public void Initialize(int day, Action<int> onClickRead)
    {
        this.day = day;
        this.onClickRead = onClickRead;

        UIUtil.TrySetText(dayLabel, string.Format(AppLocalization.Dictionary.LoginBonusDayTitleFormat, day));
    }

    public void OnClickRead()
    {
        if(onClickRead != null)
        {
            onClickRead(day);
        }
    }
}
