/*
 * Serializable description of one language: its key, display label, NGUI Localization name,
 * resource root path and dictionary path. The values come from Unity serialization or from the
 * five-argument constructor. The properties are read-only, and the parameterless constructor
 * leaves every field null unless serialization fills it.
 */
using System;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// 言語設定
	/// </summary>
	[Serializable]
	public class Language
	{
		[SerializeField] private string key;
		[SerializeField] private string label;
		[SerializeField] private string nguiKey;
		[SerializeField] private string resourceRootPath;
		[SerializeField] private string dictionaryPath;

		/// <summary>言語キー (サーバーの locale)</summary>
		public string Key { get { return key; } }

		/// <summary>表示名</summary>
		public string Label { get { return label; } }

		/// <summary>NGUI Localization の言語名</summary>
		public string NGUIKey { get { return nguiKey; } }

		/// <summary>言語別リソースのルートパス</summary>
		public string ResourceRootPath { get { return resourceRootPath; } }

		/// <summary>言語辞書のリソースパス</summary>
		public string DictionaryPath { get { return dictionaryPath; } }

		public Language()
		{
		}

		public Language(string key, string label, string nguiKey, string resourceRootPath, string dictionaryPath)
		{
			this.key = key;
			this.label = label;
			this.nguiKey = nguiKey;
			this.resourceRootPath = resourceRootPath;
			this.dictionaryPath = dictionaryPath;
		}
	}
}
