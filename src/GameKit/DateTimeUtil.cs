using System;

namespace GameKit
{
	/// <summary>
	/// 日時の変換
	/// </summary>
	public static class DateTimeUtil
	{
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// UNIX 時間 (秒)
		/// </summary>
		public static long ToUnixTime(DateTime dateTime)
		{
			return (long)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
		}
	}
}
