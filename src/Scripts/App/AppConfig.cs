/*
 * Loads the app's settings asset from Resources the first time any setting is read and keeps it in
 * a static field. The developer asset is tried first and the normal one only if that fails, so a
 * present DevAppConfig overrides AppConfig. Most properties simply forward a field of the loaded
 * asset. Languages and Timezones instead build new runtime objects on every read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public static class AppConfig
{
    private static AppIndividualConfig config;

    public static AppIndividualConfig Config {
        get
        {
            if (config == null)
            {
				// Resources.Load takes a path relative to a Resources folder, without the file
				// extension.
				config = Resources.Load<AppIndividualConfig>(DevResourcePath);
				if (config == null)
				{
					config = Resources.Load<AppIndividualConfig>(ResourcePath);
				}
            }
            // If neither asset loads, this returns null and the cache stays empty, so the next
            // read tries both paths again; the forwarding properties below would then dereference
            // null.
            return config;
        }
    }

    public static string StoreBundleIdentifier
    {
        get { return Config.StoreBundleIdentifier; }
    }

    public static string InHouseBundleIdentifier
    {
        get { return Config.InHouseBundleIdentifier; }
    }

    public static string APIBaseURL
    {
        get { return Config.APIBaseURL; }
    }

    public static bool IsDeveloperMode
    {
        get { return Config.IsDeveloperMode; }
    }

    public static string AssetBundleBaseURL
    {
        get { return Config.AssetBundleBaseURL; }
    }

    public static string WebResourceBaseURL
    {
        get { return Config.WebResourceBaseURL; }
    }

	public static string WebResourceBaseURLForAndroid4x
	{
		get { return Config.WebResourceBaseURLForAndroid4x; }
	}

	public static string DebugClientId
	{
		get { return Config.DebugClientId; }
	}

    public static string Version
    {
        get { return Config.version; }
    }

    public static string DefaultLanguageKey
    {
        get { return Config.defaultLanguageKey; }
    }

    public static string DefaultTimezoneKey
    {
        get { return Config.defaultTimezoneKey; }
    }

    // 公開する時は AppIndividualConfig の言語を静的ライブラリの言語に変換する
    public static Language[] Languages
    {
        get
        {
            var list = new List<Language>();

            foreach (Language l in Config.Languages)
            {
                // Builds a new Language from each entry's values, so every read returns a new
                // array of new objects rather than the asset's own array.
                list.Add(new Language(l.Key, l.Label, l.NGUIKey, l.ResourceRootPath, l.DictionaryPath));
            }

            return list.ToArray();
        }
    }

	public static Timezone[] Timezones
	{
		get
		{
			var list = new List<Timezone>();

			foreach (Timezone tz in Config.Timezones)
			{
				// The key "UTC" is mapped to the system UTC zone, and that entry's hour and minute
				// fields are not read.
				if (tz.Key == "UTC")
				{
					list.Add(new Timezone("UTC", "UTC", TimeZoneInfo.Utc));
				}
				else
				{
					// Any other key becomes a fixed-offset custom zone with no daylight saving.
					// Hours 9 and minutes 0 give +09:00. Both parts are added, so a negative
					// offset such as -03:30 needs hours -3 and minutes -30.
					var t = new TimeSpan(tz.customTimezoneTimeSpanHours, tz.customTimezoneTimeSpanMinutes, 0);
					// The key serves as both the zone id and its display name, and the label as
					// the standard-time name. CreateCustomTimeZone throws if the offset is beyond
					// ±14 hours.
					var customTimezone = TimeZoneInfo.CreateCustomTimeZone(tz.Key, t, tz.Key, tz.Label);
					list.Add(new Timezone(tz.Key, tz.Label, customTimezone));
				}
			}

			return list.ToArray();
		}
	}

	private static string ResourcePath = "Configs/AppConfig";
	private static string DevResourcePath = "Configs/DevAppConfig";
}
