using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// アプリのメタ情報
	/// </summary>
	public static class AppMetaInfoUtil
	{
		/// <summary>
		/// バンドルバージョン
		/// </summary>
		public static string GetBundleVersion()
		{
			return Application.version;
		}
	}
}
