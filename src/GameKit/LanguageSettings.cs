/*
 * Holds the global language list, the default key and the current language. Assigning Language
 * also switches NGUI Localization when the language has an NGUI name. GetLanguage tries the exact
 * key, then DefaultLanguageKey, then the first listed language, and returns null when the list is
 * empty.
 */
using System.Collections.Generic;

namespace GameKit
{
	/// <summary>
	/// 言語の設定
	/// </summary>
	public static class LanguageSettings
	{
		private static IList<Language> languages = new List<Language>();
		private static Language language;

		/// <summary>選択できる言語</summary>
		public static IList<Language> Languages
		{
			get { return languages; }
			// Null is replaced by an empty list, so lookups need no null check.
			set { languages = value ?? new List<Language>(); }
		}

		/// <summary>既定の言語キー</summary>
		public static string DefaultLanguageKey { get; set; }

		/// <summary>現在の言語 (変更すると NGUI の言語も切り替える)</summary>
		public static Language Language
		{
			get { return language; }
			set
			{
				language = value;
				if (language != null && !string.IsNullOrEmpty(language.NGUIKey))
				{
					Localization.language = language.NGUIKey;
				}
			}
		}

		/// <summary>キーの言語を返す。無ければ既定の言語を返す</summary>
		public static Language GetLanguage(string key)
		{
			var found = Find(key);
			if (found == null)
			{
				found = Find(DefaultLanguageKey);
			}
			if (found == null && languages.Count > 0)
			{
				found = languages[0];
			}
			return found;
		}

		private static Language Find(string key)
		{
			if (key == null)
			{
				return null;
			}
			foreach (var l in languages)
			{
				// Keys compare ordinally and case-sensitively, and null entries are skipped.
				if (l != null && l.Key == key)
				{
					return l;
				}
			}
			return null;
		}
	}
}
