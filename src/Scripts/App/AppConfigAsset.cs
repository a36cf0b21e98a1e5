/*
 * Serializable asset holding the per-build settings, languages and timezones that AppConfig loads
 * from Resources and exposes.
 */
using UnityEngine;
using GameKit;

public class AppIndividualConfig : ScriptableObject
{
    public string StoreBundleIdentifier;
    public string InHouseBundleIdentifier;
    public string APIBaseURL;
    public string AssetBundleBaseURL;
    public string WebResourceBaseURL;
	public string WebResourceBaseURLForAndroid4x;
	public string DebugClientId;
    public bool IsDeveloperMode;
    public string version;

    public Language[] Languages;
    public string defaultLanguageKey;

	public Timezone[] Timezones;
	public string defaultTimezoneKey;
}
