/*
 * One month of the period calendar: a month label plus day cells. Only days 11, 12, 13, 26, 27 and
 * 28 have cells, mapped in order to the six dayViews, and other days are skipped. An empty day
 * list hides the whole item.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GameKit;

public class RevivalEventPeriodScrollViewItem : MonoBehaviour {
    [SerializeField]
    UILabel monthLabel;

    [SerializeField]
    List<RevivalEventPeriodDayView> dayViews;

    public void Initialize(List<DateTime> monthDays, DateTime currentDay) {
        ClearDayViews();

        if (0 < monthDays.Count) {
            UIUtil.TrySetText(monthLabel, string.Format(AppLocalization.Dictionary.TimeMonthDateTimeFormat, monthDays[0].Month));
            foreach (var day in monthDays) {
                // Compares month and day only, ignoring year and time of day.
                bool isCurrent = day.Month == currentDay.Month && day.Day == currentDay.Day;
                // Full DateTime comparison including time, so with currentDay at 13th 15:00 the
                // 13th at 00:00 is both past and current, and the day view shows it as current.
                bool isPast = day < currentDay;
                // The last entry of monthDays is treated as the month's end; its cell gets no
                // hyphen.
                DateTime endOfMonthDay = monthDays[monthDays.Count-1];
                bool isEndOfMonth = day.Month == endOfMonthDay.Month && day.Day == endOfMonthDay.Day;

                RevivalEventPeriodDayView dayView = GetDayView(day.Day);
                if (dayView != null) {
                    dayView.Initialize(day.Day, isCurrent, isPast, isEndOfMonth);
                    UIUtil.TrySetActive(dayView, true);
                }
            }
        } else {
            UIUtil.TrySetActive(this, false);
        }
    }

    private void ClearDayViews() {
        // With fewer than six cells nothing is cleared, and GetDayView returns null too, so no day
        // is shown.
        if (this.dayViews == null || this.dayViews.Count < 6) {
            return;
        }

        foreach (var dayView in this.dayViews) {
            UIUtil.TrySetActive(dayView, false);
        }
    }

    private RevivalEventPeriodDayView GetDayView(int day) {
        RevivalEventPeriodDayView dayView = null;

        if (this.dayViews == null || this.dayViews.Count < 6) {
            return dayView;
        }

        // E.g. day 26 maps to dayViews[3]; any other day gets no cell.
        switch (day) {
            case 11:
                dayView = this.dayViews[0];
                break;
            case 12:
                dayView = this.dayViews[1];
                break;
            case 13:
                dayView = this.dayViews[2];
                break;
            case 26:
                dayView = this.dayViews[3];
                break;
            case 27:
                dayView = this.dayViews[4];
                break;
            case 28:
                dayView = this.dayViews[5];
                break;
        }

        return dayView;
    }
}
