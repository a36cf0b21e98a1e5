/*
 * Serializable time zone entry with a key, a label and a fixed UTC offset in hours and minutes.
 * TimeZoneInfo is built once on first read with CreateCustomTimeZone, using the key as id or,
 * without a key, the offset string; the zone has no daylight saving rules. The three-argument
 * constructor fills the offset fields from the given zone's BaseUtcOffset.
 */
using System;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// 時間帯設定
	/// </summary>
	[Serializable]
	public class Timezone
	{
		[SerializeField] private string key;
		[SerializeField] private string label;

		/// <summary>UTC からの時差 (時)</summary>
		public int customTimezoneTimeSpanHours;

		/// <summary>UTC からの時差 (分)</summary>
		public int customTimezoneTimeSpanMinutes;

		/// <summary>
		/// Not serialized, so after deserialization it is rebuilt from the offset fields.
		/// </summary>
		[NonSerialized] private TimeZoneInfo timeZoneInfo;

		/// <summary>時間帯キー (サーバーの timezone)</summary>
		public string Key { get { return key; } }

		/// <summary>表示名</summary>
		public string Label { get { return label; } }

		/// <summary>時間帯</summary>
		public TimeZoneInfo TimeZoneInfo
		{
			get
			{
				if (timeZoneInfo == null)
				{
					// Example: 9 hours and 30 minutes with an empty key gives id "09:30:00".
					var offset = new TimeSpan(customTimezoneTimeSpanHours, customTimezoneTimeSpanMinutes, 0);
					var id = string.IsNullOrEmpty(key) ? offset.ToString() : key;
					timeZoneInfo = TimeZoneInfo.CreateCustomTimeZone(id, offset, id, label);
				}
				return timeZoneInfo;
			}
		}

		public Timezone()
		{
		}

		public Timezone(string key, string label, TimeZoneInfo timeZoneInfo)
		{
			this.key = key;
			this.label = label;
			this.timeZoneInfo = timeZoneInfo;
			if (timeZoneInfo != null)
			{
				customTimezoneTimeSpanHours = timeZoneInfo.BaseUtcOffset.Hours;
				customTimezoneTimeSpanMinutes = timeZoneInfo.BaseUtcOffset.Minutes;
			}
		}
	}
}
