/*
 * Collects a birth date for purchases through three popup selectors, each given its own preference
 * key. Choosing a year or month rebuilds the day list to that month's length. The OK button
 * replaces its disabled sprite only once year, month and day are all non-zero. Submit shows a
 * localized confirmation, and accepting it closes the view and passes the date to onSubmit. Cancel
 * only runs onCancel.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class PurchasingAgeVerificationView : TweenView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Purchase/PurchasingAgeVerificationView"); } }

    private static class PrefKey
    {
        public static readonly string YearSelectKey = "PurchasingAgeVerificationViewYearSelectKey";
        public static readonly string MonthSelectKey = "PurchasingAgeVerificationViewMonthSelectKey";
        public static readonly string DaySelectKey = "PurchasingAgeVerificationViewDaySelectKey";
    }

    [SerializeField]
    private PopupTextSelector yearSelector;
    [SerializeField]
    private PopupTextSelector monthSelector;
    [SerializeField]
    private PopupTextSelector daySelector;
    [SerializeField]
    private UIButton buttonOk;
    [SerializeField]
    private UISprite buttonOkDisabled;

    /// <summary>
    /// Zero means not chosen yet. The fields start at zero, and each selector callback parses its
    /// chosen text into them.
    /// </summary>
    private int year;
    private int month;
    private int day;

    System.Action<DateTime> onSubmit;
    System.Action onCancel;

    public void Initialize(Action<DateTime> onSubmit, Action onCancel)
    {
        this.onSubmit = onSubmit;
        this.onCancel = onCancel;
        // Sets the button state from the current fields before any selector is set up.
        this.ChangeOkButtonAvailability();

        var yearSelectionList = new List<string>();
        //入力した生年月日が3歳未満かつ135歳以上の場合入力し直しを促すメッセージが表示される。そのため選択肢が0になるのを避けて、3以上から数えることにした
        for (int i = GameKit.Service<TimeService>.SharedInstance.CurrentTime.Year - 3; i >= GameKit.Service<TimeService>.SharedInstance.CurrentTime.Year - 135; i--)
        {
            yearSelectionList.Add(i.ToString());
        }

        this.yearSelector.Initialize(yearSelectionList, false, PrefKey.YearSelectKey, null, (_selected) =>
        {
            // The chosen text always comes from the numeric list built above, so it parses to a
            // year.
            this.year = int.Parse(_selected);
            this.SetupChoiceDaysSelector();
            this.ChangeOkButtonAvailability();
        });

        var monthSelectonList = new List<string>();
        for (int i = 1; i <= 12; i++)
        {
            monthSelectonList.Add(i.ToString());
        }

        this.monthSelector.Initialize(monthSelectonList, false, PrefKey.MonthSelectKey, null, (_selected) =>
        {
            this.month = int.Parse(_selected);
            this.SetupChoiceDaysSelector();
            this.ChangeOkButtonAvailability();
        });

        // Builds the first day list; with year or month still zero this gives days 1 to 31.
        this.SetupChoiceDaysSelector();
    }

    private void SetupChoiceDaysSelector()
    {
        //--月ごとに日付選択状態を変化させる

        // デフォルトは月が未定のため全ての月が選択可能となるよう１日～３１日
        int daysInMonth = 31;

        if (this.year != 0 && this.month != 0)
        {
            // DateTime.DaysInMonth handles leap years, so February gives 29 in a leap year and 28
            // otherwise.
            daysInMonth = DateTime.DaysInMonth(this.year, this.month);
        }

        // 入力済の日付が月の最大日数を超えていたら日付欄を未入力の状態へ戻す
        if (this.day != 0 && this.day > daysInMonth)
        {
            // If the chosen day no longer fits, for example 31 followed by a switch to April with
            // 30 days, the stored key, the field and the shown text are all reset. The caller's
            // next ChangeOkButtonAvailability then hides OK.
            PrefUtil.DeleteKey(PrefKey.DaySelectKey);
            this.day = 0;
            this.daySelector.SetText(string.Empty);
        }

        var daySelectonList = new List<string>();
        for (int i = 1; i <= daysInMonth; i++)
        {
            daySelectonList.Add(i.ToString());
        }

        // The day selector is reinitialized with a fresh list on every year or month change, and
        // its callback only updates day and the OK state.
        this.daySelector.Initialize(daySelectonList, false, PrefKey.DaySelectKey, null, (_selected) =>
        {
            this.day = int.Parse(_selected);
            this.ChangeOkButtonAvailability();
        });
    }

    //年月日すべてが入力されたらOKボタンを押せるように
    public void ChangeOkButtonAvailability()
    {
        if (this.year != 0 && this.month != 0 && this.day != 0)
        {
            UIUtil.TrySetActive(this.buttonOk, true);
            UIUtil.TrySetActive(this.buttonOkDisabled, false);
        }
        else
        {
            UIUtil.TrySetActive(this.buttonOk, false);
            UIUtil.TrySetActive(this.buttonOkDisabled, true);
        }
    }

    public void OnSubmit()
    {
        //なぜかisEnabledでの判定が不安定なのでUIUtil.TrySetActiveによる独自の判定に変更
        if (this.year != 0 && this.month != 0 && this.day != 0)
        {
            // The localized confirmation receives year, month and day as three separate format
            // arguments.
            var yearMonthDay = string.Format(AppLocalization.Dictionary.ShopAgeVerificationConfirm, year, month, day);

            this.ParentController().ShowDialogView(yearMonthDay, null, () =>
            {
                // The view closes before onSubmit runs, so the callback runs after this view has
                // been told to close.
                Close();
                if (this.onSubmit != null)
                {
                    this.onSubmit(new DateTime(this.year, this.month, this.day));
                }
            }, null, false, true, true);
        }
    }

    /// <summary>
    /// Unlike the confirmed submit, cancel does not close the view itself.
    /// </summary>
    public void OnCancel()
    {
        if (this.onCancel != null)
        {
            this.onCancel();
        }
    }

}
