/*
 * Static holder of the selectable time zones, the default key and the current zone. GetTimezone
 * falls back in order: the zone for the key (or the current zone when the key is null), then the
 * zone for DefaultTimezoneKey, then the first list entry, else null.
 */
using System.Collections.Generic;

namespace GameKit
{
	/// <summary>
	/// 時間帯の設定
	/// </summary>
	public static class TimezoneSettings
	{
		private static IList<Timezone> timezones = new List<Timezone>();

		/// <summary>選択できる時間帯</summary>
		public static IList<Timezone> Timezones
		{
			get { return timezones; }
			// Null is replaced by an empty list so lookups never see a null list.
			set { timezones = value ?? new List<Timezone>(); }
		}

		/// <summary>既定の時間帯キー</summary>
		public static string DefaultTimezoneKey { get; set; }

		/// <summary>現在の時間帯</summary>
		public static Timezone Timezone { get; set; }

		/// <summary>キーの時間帯を返す。キーが無ければ現在の時間帯、見つからなければ既定の時間帯を返す</summary>
		public static Timezone GetTimezone(string key)
		{
			var found = key == null ? Timezone : Find(key);
			if (found == null)
			{
				found = Find(DefaultTimezoneKey);
			}
			if (found == null && timezones.Count > 0)
			{
				found = timezones[0];
			}
			return found;
		}

		private static Timezone Find(string key)
		{
			if (key == null)
			{
				return null;
			}
			foreach (var t in timezones)
			{
				if (t != null && t.Key == key)
				{
					return t;
				}
			}
			return null;
		}
	}
}
