/*
 * Turns numbers, dates, time spans and byte arrays into display strings, and also trims or cleans
 * text. Date and clock patterns go through DateTime.ToString. Span formats read TimeSpan parts,
 * with days folded into hours by IntTotalHours. The unit-based and relative forms pick localized
 * templates from AppLocalization.Dictionary.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class TextUtil
{
    public static string NumberFormat(int num)
    {
        // "#,0" adds the current culture's group separators and always shows at least one digit,
        // e.g. 1234567 becomes 1,234,567 with a comma separator and 0 stays "0".
        return string.Format("{0:#,0}", num);
    }

    public static string DateTimeFormatYYYYMMddZeroSuppress(DateTime dateTime)
    {
        // Single-letter M and d drop leading zeros, so March 5 2021 gives "2021/3/5". In custom
        // patterns "/" and ":" are the culture's date and time separators.
        return dateTime.ToString("yyyy/M/d");
    }

    public static string DateTimeFormatYYYYMMddZeroFill(DateTime dateTime)
    {
        return dateTime.ToString("yyyy/MM/dd");
    }

    public static string DateTimeFormatMMddZeroSuppress(DateTime dateTime)
    {
        return dateTime.ToString("M/d");
    }

    public static string DateTimeFormatMMddZeroFill(DateTime dateTime)
    {
        return dateTime.ToString("MM/dd");
    }

    public static string DateTimeFormatHHmmZeroSuppress(DateTime dateTime)
    {
        // Minutes are unpadded too, so 09:05 gives "9:5".
        return dateTime.ToString("H:m");
    }

    public static string DateTimeFormatHHmmZeroFill(DateTime dateTime)
    {
        return dateTime.ToString("HH:mm");
    }

    public static string DateTimeFormatHHmmssZeroSuppress(DateTime dateTime)
    {
        return dateTime.ToString("H:m:s");
    }

    public static string DateTimeFormatHHmmssZeroFill(DateTime dateTime)
    {
        return dateTime.ToString("HH:mm:ss");
    }

    public static int IntTotalHours(TimeSpan timeSpan)
    {
        // Minutes and seconds are dropped, so 1 day 3 h 59 m gives 27.
        return timeSpan.Days * 24 + timeSpan.Hours;
    }

    public static string TimeSpanFormatHHmmssZeroSuppress(TimeSpan timeSpan)
    {
        // Hours can exceed 23 because days are folded in: 1.02:03:04 gives "26:3:4".
        return string.Format("{0}:{1}:{2}", IntTotalHours(timeSpan), timeSpan.Minutes, timeSpan.Seconds);
    }

    public static string TimeSpanFormatHHmmssZeroFill(TimeSpan timeSpan)
    {
        // D2 pads to at least two digits without cutting longer values, so 100 hours 5 minutes
        // gives "100:05:00".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", IntTotalHours(timeSpan), timeSpan.Minutes, timeSpan.Seconds);
    }

    public static string TimeSpanFormatmmssZeroSuppress(TimeSpan timeSpan)
    {
        // Days and hours are ignored entirely, so 1 h 2 m 3 s gives "2:3".
        return string.Format("{0}:{1}", timeSpan.Minutes, timeSpan.Seconds);
    }

    public static string TimeSpanFormatmmssZeroFill(TimeSpan timeSpan)
    {
        return string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }

    public static string TimeSpanFormatHMWithUnit(TimeSpan timeSpan)
    {
        string time = string.Empty;
        int totalHours = IntTotalHours(timeSpan);
        // Each part is appended only when positive and seconds never show. 2 h 0 m gives only the
        // hours text, and 59 s falls back to the minutes template with 0.
        if (totalHours > 0)
        {
            time += string.Format(AppLocalization.Dictionary.TimeHoursFormat, totalHours);
        }
        if (timeSpan.Minutes > 0)
        {
            time += string.Format(AppLocalization.Dictionary.TimeMinutesFormat, timeSpan.Minutes);
        }
        if (string.IsNullOrEmpty(time))
        {
            time = string.Format(AppLocalization.Dictionary.TimeMinutesFormat, 0);
        }
        return time;
    }

    public static string TimeSpanFormatRemainingTime(TimeSpan timeSpan)
    {
        string remainingTime;
        // Only the largest nonzero unit is shown, so 2 days 5 hours gives the days text with 2.
        // Under a minute uses the fixed text, and every branch is wrapped in TimeRemainingFormat.
        if (timeSpan.Days > 0)
        {
            remainingTime = string.Format(AppLocalization.Dictionary.TimeDaysFormat, timeSpan.Days);
        }
        else if (timeSpan.Hours > 0)
        {
            remainingTime = string.Format(AppLocalization.Dictionary.TimeHoursFormat, timeSpan.Hours);
        }
        else if (timeSpan.Minutes > 0)
        {
            remainingTime = string.Format(AppLocalization.Dictionary.TimeMinutesFormat, timeSpan.Minutes);
        }
        else
        {
            remainingTime = AppLocalization.Dictionary.TimeLessThanMinute;
        }
        return string.Format(AppLocalization.Dictionary.TimeRemainingFormat, remainingTime);
    }

    public static string Clamp(string text, int length, string ellipsis)
    {
        // Length counts UTF-16 chars, and the ellipsis is added beyond the cut, so ("abcdef", 3,
        // "…") gives "abc…" of length 4.
        if (text.Length <= length)
        {
            return text;
        }
        string result = text.Substring(0, length);
        if (!string.IsNullOrEmpty(ellipsis))
        {
            result += ellipsis;
        }
        return result;
    }

    public static string TimeSpanFormatElapsedTime(DateTime from, DateTime to)
    {
        TimeSpan diff = to - from;
        // A month is counted as 30 days and only the largest nonzero unit is reported, so 65 days
        // gives 2 months and 29 days gives 29 days. If to is earlier than from, every part is zero
        // or negative, so the in-minute text is returned.
        int months = diff.Days / 30;
        int days = diff.Days;
        int hours = diff.Hours;
        int minutes = diff.Minutes;
        int seconds = diff.Seconds;
        string formattedTime = string.Empty;
        if (months > 0)
        {
            formattedTime = string.Format(AppLocalization.Dictionary.TimeElapsedMonthFormat, months);
        }
        else if (days > 0)
        {
            formattedTime = string.Format(AppLocalization.Dictionary.TimeElapsedDayFormat, days);
        }
        else if (hours > 0)
        {
            formattedTime = string.Format(AppLocalization.Dictionary.TimeElapsedHourFormat, hours);
        }
        else if (minutes > 0)
        {
            formattedTime = string.Format(AppLocalization.Dictionary.TimeElapsedMinuteFormat, minutes);
        }
        else
        {
            formattedTime = AppLocalization.Dictionary.TimeElapsedInMinuteFormat;
        }
        return formattedTime;
    }

    public static string ValidateInputName(string text)
    {
        // Trimming first means the regex only strips '[', ']' and '\n' left inside, e.g. " [a]b "
        // becomes "ab"; a '\r' inside is kept.
        text = text.Trim();
        if (text.Length > 0)
        {
            text = Regex.Replace(text, @"[\[\]\n]", string.Empty);
        }
        return text;
    }

    /// <summary>
    /// Lowercase hex digits indexed by a nibble's value 0–15.
    /// </summary>
    private static readonly char[] hexDigits = {
             '0', '1', '2', '3', '4', '5', '6', '7',
             '8', '9', 'a', 'b', 'c', 'd', 'e', 'f',
         };

    public static string HexStr(byte[] data)
    {
        int i = 0;
        int j = 0;
        int l = data.Length;
        char[] out0 = new char[l * 2];
        // Each byte becomes two chars, high nibble first: 171 gives 171/16 = 10 → 'a' and 171%16 =
        // 11 → 'b', so "ab". An empty array yields an empty string.
        while(i < l) {
            var num = data[i++];
            out0[j++] = hexDigits[num / 0x10];
            out0[j++] = hexDigits[num % 0x10];
        }
        return new string(out0, 0, out0.Length);
    }
}
