/*
 * Builds a localized half-year label from a date's year and the half its month falls in.
 */
using System;

public class TermUtil
{
    public static string TermName(DateTime dateTime)
    {
        string half = string.Empty;
        // Months 1–6 give the first-half text, so 2020-07-15 yields the format applied to 2020 and
        // the second-half text.
        if (dateTime.Month <= 6)
        {
            half = AppLocalization.Dictionary.StoryEventChapterTermFirst;
        }
        else
        {
            half = AppLocalization.Dictionary.StoryEventChapterTermSecond;
        }
        return string.Format(AppLocalization.Dictionary.StoryEventChapterTermFormat, dateTime.Year, half);
    }
}
