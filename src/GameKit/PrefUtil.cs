/*
 * Wraps Unity's PlayerPrefs with typed getters and setters, and every setter and DeleteKey calls
 * PlayerPrefs.Save right after writing, so each change is flushed to storage at once rather than
 * at application quit. Booleans have no PlayerPrefs type of their own and are stored as the
 * integers 1 and 0.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// PlayerPrefs の読み書き (書き込むたびに保存する)
	/// </summary>
	public static class PrefUtil
	{
		public static class PrefKey
		{
			/// <summary>アカウント ID</summary>
			public static readonly string AccountPrefKey = "account_id";
		}

		/// <summary>
		/// 文字列 (無ければ null)
		/// </summary>
		public static string GetString(string key)
		{
			// HasKey is checked first so a missing key gives null, while a key that holds an empty
			// string still returns the empty string.
			if (!PlayerPrefs.HasKey(key))
			{
				return null;
			}
			return PlayerPrefs.GetString(key);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}

		public static void SetValue(string key, string value)
		{
			SetString(key, value);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			// Any stored non-zero integer reads as true; the default is turned into 1 or 0 so a
			// missing key yields defaultValue.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
			PlayerPrefs.Save();
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
			PlayerPrefs.Save();
		}
	}
}
