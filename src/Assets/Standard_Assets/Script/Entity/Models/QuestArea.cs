/*
 * Holds one quest area read from a dictionary. Initialize copies scalar fields by the string keys
 * in ValueKey, casts lesson type ids to LessonType, and builds nested lists and maps through
 * SetDropJewelProbsMaps and the GameKit conversion helpers. The stored asset code map is read on
 * demand by the two asset code getters, using keys that are not top-level input keys. The static
 * helpers translate a LessonType into the matching jewel type or idol type, and fall back to None.
 */
using System;
using System.Collections.Generic;
using GameKit;

public class QuestArea : IEntity
{
	// プロパティを追加・変更する際はInitializeにも追加してください。
	public List<Dictionary<Jewel.Type, float>> DropJewelProbsMaps;
	/// <summary>
	/// Set from "asset_code_map" in Initialize and read by BackgroundAssetCode and
	/// AreaButtonAssetCode.
	/// </summary>
	private AssetCodeMap assetCodeMap;

	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		QuestId = dictionary.Value<int>(ValueKey.QuestId);
		MainLessonName = dictionary.Value<string>(ValueKey.MainLessonName);
		// Ids outside 0 to 3 become unnamed LessonType values, and GetJewelType and GetIdolType
		// treat those as None.
		MainLessonType = (LessonType)dictionary.Value<int>(ValueKey.MainLessonTypeId);
		SubLessonType = (LessonType)dictionary.Value<int>(ValueKey.SubLessonTypeId);
		MainLessonTypePointWeight = dictionary.Value<float>(ValueKey.MainLessonTypePointWeight);
		SetDropJewelProbsMaps(dictionary);
		ScreenEffectKey = dictionary.Value<string>(ValueKey.ScreenEffectKey);
		DropBirthdayPresentProbsMaps = dictionary.ConvertToEntityList<IntFloatMapEntity>(ValueKey.DropBirthdayPresentProbsMaps);
		UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		assetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
	}
	#endregion

	#region Value Key
	/// <summary>
	/// Background and QuestAreaButton are looked up inside the asset code map, not in the top-level
	/// dictionary.
	/// </summary>
	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string QuestId = "quest_id";
		public static readonly string MainLessonName = "main_lesson_name";
		public static readonly string MainLessonTypeId = "main_lesson_type_id";
		public static readonly string SubLessonTypeId = "sub_lesson_type_id";
		public static readonly string MainLessonTypePointWeight = "main_lesson_type_point_weight";
		public static readonly string DropJewelProbsMaps = "drop_jewel_probs_maps";
		public static readonly string ScreenEffectKey = "screen_effect_key";
		public static readonly string DropBirthdayPresentProbsMaps = "drop_birthday_present_probs_maps";
		public static readonly string UserCards = "user_cards";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string Background = "background";
		public static readonly string QuestAreaButton = "quest_area_button";
	}
	#endregion

	#region Enum
	public enum LessonType
	{
		None = 0,
		Dance = 1,
		Vocal = 2,
		Perf = 3,
	}
	#endregion

	/// <summary>
	/// For the list [{"1": 0.5, "2": 2}] this adds one map in which (Jewel.Type)1 maps to 0.5f and
	/// (Jewel.Type)2 maps to 2f. Each item must be a Dictionary&lt;string, object&gt;, and a
	/// non-numeric key makes int.Parse throw.
	/// </summary>
	private void SetDropJewelProbsMaps(System.Collections.IDictionary dictionary)
	{
		var DropJewelProbsMapObject = dictionary.Value<System.Collections.IList>(ValueKey.DropJewelProbsMaps);
		// When the key is absent, DropJewelProbsMaps is left as it was.
		if (DropJewelProbsMapObject != null)
		{
			DropJewelProbsMaps = new List<Dictionary<Jewel.Type, float>>();
			foreach (object item in DropJewelProbsMapObject)
			{
				Dictionary<Jewel.Type, float> dataMap = new Dictionary<Jewel.Type, float>();
				foreach (KeyValuePair<string, object> petal in (Dictionary<string, object>)item)
				{
					Jewel.Type jewelType = (Jewel.Type)int.Parse(petal.Key);
					float probWeight = Convert.ToSingle(petal.Value);
					dataMap.Add(jewelType, probWeight);
				}
				DropJewelProbsMaps.Add(dataMap);
			}
		}
	}
	/// <summary>
	/// Vocal gives BlueSS, Dance gives RedSS and Perf gives YellowSS; None and any other value give
	/// Jewel.Type.None.
	/// </summary>
	public static Jewel.Type GetJewelType(LessonType lessonType)
	{
		switch (lessonType)
		{
			case LessonType.Vocal:
				return Jewel.Type.BlueSS;
			case LessonType.Dance:
				return Jewel.Type.RedSS;
			case LessonType.Perf:
				return Jewel.Type.YellowSS;
			default:
				return Jewel.Type.None;
		}
	}
	/// <summary>
	/// Follows the same pattern as GetJewelType, mapping each named lesson type to the IdolType of
	/// the same name and everything else to IdolType.None.
	/// </summary>
	public static IdolType GetIdolType(LessonType lessonType)
	{
		switch (lessonType)
		{
			case LessonType.Vocal:
				return IdolType.Vocal;
			case LessonType.Dance:
				return IdolType.Dance;
			case LessonType.Perf:
				return IdolType.Perf;
			default:
				return IdolType.None;
		}
	}

	public int Id
	{
		get;
		private set;
	}
	public string Name
	{
		get;
		private set;
	}
	public int QuestId
	{
		get;
		private set;
	}
	public string MainLessonName
	{
		get;
		private set;
	}
	public LessonType MainLessonType
	{
		get;
		private set;
	}
	public LessonType SubLessonType
	{
		get;
		private set;
	}
	public float MainLessonTypePointWeight
	{
		get;
		private set;
	}
	public List<UserCard> UserCards
	{
		get;
		private set;
	}
	public string ScreenEffectKey
	{
		get;
		private set;
	}
	public List<IntFloatMapEntity> DropBirthdayPresentProbsMaps
	{
		get;
		private set;
	}
	/// <summary>
	/// Looked up from the map set in Initialize on every read.
	/// </summary>
	public string BackgroundAssetCode
	{
		get
		{
			return assetCodeMap.AssetCode(ValueKey.Background);
		}
	}
	public string AreaButtonAssetCode
	{
		get
		{
			return assetCodeMap.AssetCode(ValueKey.QuestAreaButton);
		}
	}
}
