/*
 * Adds time-of-day variants to background data. AfterInitialize reads the unlock condition and the
 * default time type, converts the base class's SubTimeTypeIds into TimeType values, and builds
 * AllTimeTypes with the default first. The asset code lookups use the plain "full" and "icon" keys
 * for the default time type and numbered keys for the others. They return null when the background
 * lacks the requested time type. Static helpers convert between TimeType and a zero-based index
 * and give the localized name and icon sprite name.
 */
using System.Collections;
using System.Collections.Generic;

using GameKit;

public class Background : BackgroundBase
{
	class ValueKey
	{
		public static readonly string UnlockConditionHash = "unlock_condition_hash";
		public static readonly string DefaultTimeTypeId = "default_time_type_id";
	}

	public enum TimeType
	{
		/// <summary>
		/// Values start at 2, so the zero-based index is the value minus 2. For example, Afternoon
		/// (2) is index 0 and Cloudy (6) is index 4.
		/// </summary>
		Afternoon = 2,
		Evening,
		NightNoLighting,
		NightLighting,
		Cloudy
	}

	public UnlockCondition UnlockCondition { get; set; }
	public TimeType DefaultTimeType { get; set; }
	public List<TimeType> SubTimeTypes { get; set; }
	public List<TimeType> AllTimeTypes { get; set; }

	public static TimeType TimeTypeByIndex(int index)
	{
		var timeType = TimeType.Afternoon;
		// Index 1 gives Evening (3). An index of 5 or more, the member count, falls back to
		// Afternoon.
		if (index < System.Enum.GetNames (typeof(TimeType)).Length) {
			timeType = (TimeType)(index + 2);
		}
		return timeType;
	}

	public static int IndexByTimeType(TimeType timeType)
	{
		return (int)timeType - 2;
	}

	public static string TimeTypeName(TimeType timeType)
	{
		var name = string.Empty;
		// A value outside the enum leaves the name empty.
		switch (timeType) {
		case TimeType.Afternoon:
			name = AppLocalization.Dictionary.BackgroundTimeTypeNameAfternoon;
			break;
		case TimeType.Evening:
			name = AppLocalization.Dictionary.BackgroundTimeTypeNameEvening;
			break;
		case TimeType.NightNoLighting:
			name = AppLocalization.Dictionary.BackgroundTimeTypeNameNightNoLighting;
			break;
		case TimeType.NightLighting:
			name = AppLocalization.Dictionary.BackgroundTimeTypeNameNightLighting;
			break;
		case TimeType.Cloudy:
			name = AppLocalization.Dictionary.BackgroundTimeTypeNameCloudy;
			break;
		}
		return name;
	}

	public static string TimeTypeSpriteName(TimeType timeType)
	{
		// Uses the enum value, not the index, so NightLighting gives "icon_bg5_normal".
		return string.Format("icon_bg{0}_normal", (int)timeType);
	}

	public bool IsEventBackground {
		get {
			// Any nonzero EventId marks this as an event background.
			return EventId != 0;
		}
	}

	public bool HasTimeType(TimeType timeType)
	{
		return AllTimeTypes.Contains(timeType);
	}

	public string NameWithTermType(TimeType timeType)
	{
		return string.Format(AppLocalization.Dictionary.ParenthesisFormat, Name, TimeTypeName(timeType));
	}

	class AssetCodeKey
	{
		public static readonly string Full = "full";
		public static readonly string FullTimeTypeIdFormat = "bg_full_time_type_id_{0}";

		public static readonly string IconAssetCode = "icon";
		public static readonly string IconTimeTypeIdFormat = "bg_icon_time_type_id_{0}";
	}

	public string DefaultTimeTypeTextureAssetCode {
		get {
			return AssetCodeMap.AssetCode (AssetCodeKey.Full);
		}
	}

	public string DefaultTimeTypeIconAssetCode {
		get {
			return AssetCodeMap.AssetCode (AssetCodeKey.IconAssetCode);
		}
	}

	public string TimeTypeTextureAssetCode(TimeType timeType)
	{
		string assetCode = null;
		if (HasTimeType (timeType)) {
			// The default time type uses the "full" key, while the others use numbered keys. For
			// example, Cloudy looks up "bg_full_time_type_id_6".
			if (timeType == DefaultTimeType) {
				assetCode = DefaultTimeTypeTextureAssetCode;
			} else {
				var key = string.Format (AssetCodeKey.FullTimeTypeIdFormat, (int)timeType);
				assetCode = AssetCodeMap.AssetCode (key);
			}
		}
		return assetCode;
	}
	
	public string TimeTypeIconAssetCode(TimeType timeType)
	{
		string assetCode = null;
		if (HasTimeType (timeType)) {
			if (timeType == DefaultTimeType) {
				assetCode = DefaultTimeTypeIconAssetCode;
			} else {
				var key = string.Format (AssetCodeKey.IconTimeTypeIdFormat, (int)timeType);
				assetCode = AssetCodeMap.AssetCode (key);
			}
		}
		return assetCode;
	}

	protected override void AfterInitialize (System.Collections.IDictionary dictionary)
	{
		UnlockCondition = dictionary.ConvertToEntity<UnlockCondition> (ValueKey.UnlockConditionHash);

		DefaultTimeType = (TimeType) dictionary.Value<int> (ValueKey.DefaultTimeTypeId);

		SubTimeTypes = new List<TimeType> ();
		if (SubTimeTypeIds != null) {
			foreach (var subTimeTypeId in SubTimeTypeIds) {
				SubTimeTypes.Add ((TimeType)subTimeTypeId);
			}
		}

		AllTimeTypes = new List<TimeType> ();
		AllTimeTypes.Add (DefaultTimeType);
		// The default goes first and the sub types follow, so AllTimeTypes[0] is DefaultTimeType.
		// A sub type equal to the default would appear twice.
		AllTimeTypes.AddRange (SubTimeTypes);
	}
}
