using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// 言語ごとの文言を保持する ScriptableObject の基底クラス
	/// </summary>
	public abstract class LanguageDictionary : ScriptableObject
	{
	}
}
