/*
 * Supplies localized strings from a dictionary asset for the current language. The Dictionary
 * property checks LanguageSettings.Language on every access and reloads when the language has
 * changed. Load falls back to a newly created dictionary when the path is missing or the asset is
 * not found, so Dictionary never returns null. LocalizedApproximateTimeDifference picks the
 * largest fitting unit and wraps the amount in a before or after format.
 */
using System;
using GameKit;
using UnityEngine;

/// <summary>
/// アプリの文言
/// 現在の言語 (LanguageSettings.Language) の辞書を読み込み、言語が変わったら読み込み直す
/// </summary>
public static class AppLocalization
{
    private static BoysLanguageDictionary dictionary;
    private static Language dictionaryLanguage;

    /// <summary>
    /// 現在の言語の辞書
    /// </summary>
    public static BoysLanguageDictionary Dictionary
    {
        get
        {
            var language = LanguageSettings.Language;
            // A missing asset is not retried until the language changes, because the fallback
            // instance is cached under the language.
            if (dictionary == null || dictionaryLanguage != language)
            {
                dictionary = Load(language);
                dictionaryLanguage = language;
            }
            return dictionary;
        }
    }

    /// <summary>
    /// キーの文言
    /// </summary>
    public static string Get(string key)
    {
        return Dictionary.Get(key);
    }

    /// <summary>
    /// 時間差のおおよその表現 (「3日前」「5分後」など)
    /// 負の値は過去、正の値は未来
    /// </summary>
    public static string LocalizedApproximateTimeDifference(TimeSpan difference)
    {
        var d = Dictionary;
        // Duration gives the absolute value, so units are chosen by magnitude, and the sign only
        // picks the before or after wording.
        var span = difference.Duration();
        string amount;
        // Years and months are approximated as 365 and 30 days and truncated. For example, 400
        // days gives 1 year, 59 days gives 1 month and 29.9 days gives 29 days.
        if (span.TotalDays >= 365)
        {
            amount = Format(d.TimeYearsFormat, (int)(span.TotalDays / 365));
        }
        else if (span.TotalDays >= 30)
        {
            amount = Format(d.TimeMonthsFormat, (int)(span.TotalDays / 30));
        }
        else if (span.TotalDays >= 1)
        {
            amount = Format(d.TimeDaysFormat, (int)span.TotalDays);
        }
        else if (span.TotalHours >= 1)
        {
            amount = Format(d.TimeHoursFormat, (int)span.TotalHours);
        }
        else if (span.TotalMinutes >= 1)
        {
            amount = Format(d.TimeMinutesFormat, (int)span.TotalMinutes);
        }
        else
        {
            amount = d.TimeLessThanMinute ?? string.Empty;
        }
        // A zero difference uses the before wording.
        return Format(difference <= TimeSpan.Zero ? d.TimeBeforeFormat : d.TimeAfterFormat, amount);
    }

    private static string Format(string format, object value)
    {
        // Without a format, only the plain value text is returned.
        if (string.IsNullOrEmpty(format))
        {
            return value.ToString();
        }
        return string.Format(format, value);
    }

    private static BoysLanguageDictionary Load(Language language)
    {
        BoysLanguageDictionary loaded = null;
        if (language != null && !string.IsNullOrEmpty(language.DictionaryPath))
        {
            loaded = Resources.Load<BoysLanguageDictionary>(language.DictionaryPath);
            if (loaded == null)
            {
                Debug.LogError("Language dictionary not found: " + language.DictionaryPath);
            }
        }
        if (loaded == null)
        {
            // An in-memory instance stands in so that callers always get a dictionary object.
            loaded = ScriptableObject.CreateInstance<BoysLanguageDictionary>();
        }
        return loaded;
    }
}
