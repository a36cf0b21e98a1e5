/*
 * Sets process-wide defaults on Awake: leaves full screen, turns off vSync and sets the asset
 * bundle cache expiry. It installs the language and timezone tables from AppConfig and selects
 * their defaults, and in debug builds sets a debug client ID.
 */
using UnityEngine;
using GameKit;

public class AppConfigLoader : MonoBehaviour
{
	/// <summary>
	/// Five days in seconds: 5 * 24 * 3600 = 432000.
	/// </summary>
	private int assetBundleCashingSecond = 5 * 24 * 3600; // 5日用
	
	void Awake()
	{
		//フルスクリーンモードを止める
		Screen.fullScreen = false;

		//FPSを60にする
		QualitySettings.vSyncCount = 0;
		//アセットバンドルのビルドアセットキャッシング
		Caching.expirationDelay = assetBundleCashingSecond;
		// Debugとプロダクトの言語情報を合わせる
		LanguageSettings.Languages = AppConfig.Languages;
		// Tables and default keys are assigned before the GetLanguage and GetTimezone lookups
		// below, which read them.
		LanguageSettings.DefaultLanguageKey = AppConfig.DefaultLanguageKey;
		TimezoneSettings.Timezones = AppConfig.Timezones;
		TimezoneSettings.DefaultTimezoneKey = AppConfig.DefaultTimezoneKey;
		LanguageSettings.Language = LanguageSettings.GetLanguage(LanguageSettings.DefaultLanguageKey);
		TimezoneSettings.Timezone = TimezoneSettings.GetTimezone(TimezoneSettings.DefaultTimezoneKey);

		if (Debug.isDebugBuild)
		{
			// デバッグ用 Client ID。
			Service<AccountService>.SharedInstance.SetDebugClientID(AppConfig.DebugClientId);
		}
	}
}
