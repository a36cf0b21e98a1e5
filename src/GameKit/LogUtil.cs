/*
 * Thin wrappers over Unity's Debug: DebugLog writes only in development builds, while LogError
 * always writes.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// ログ出力
	/// </summary>
	public static class LogUtil
	{
		/// <summary>
		/// デバッグビルドのときだけ出力する
		/// </summary>
		public static void DebugLog(string message)
		{
			if (Debug.isDebugBuild)
			{
				Debug.Log(message);
			}
		}

		public static void LogError(string message)
		{
			Debug.LogError(message);
		}
	}
}
