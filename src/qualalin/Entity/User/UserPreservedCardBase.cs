/*
 * Maps a preserved card record, the widest entity in this set, from a dictionary onto 31
 * properties. These cover identity and text fields, type and unit ids, level and experience
 * values, base and bonus stats for vocal, dance and perf, level caps, counts, two flags, two skill
 * ids, two nested maps and two timestamps. Each scalar is read with Value<T> under its ValueKey
 * string, while CommentMap and AssetCodeMap are built with ConvertToEntity. Assignments follow the
 * key table's order, and AfterInitialize runs only after the last timestamp is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserPreservedCardBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserPreservedCardBase : IEntity
{
	/// <summary>
	/// Each key here pairs with one property and one line in Initialize. A key added to the table
	/// is not read until both of those exist. The table is protected so subclasses can reuse the
	/// strings.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string CardId = "card_id";
		public static readonly string Title = "title";
		public static readonly string Name = "name";
		public static readonly string CharacterId = "character_id";
		public static readonly string RareTypeId = "rare_type_id";
		public static readonly string IdolTypeId = "idol_type_id";
		public static readonly string YearTypeId = "year_type_id";
		public static readonly string UnitId = "unit_id";
		public static readonly string Level = "level";
		public static readonly string Exp = "exp";
		public static readonly string NextLevelExp = "next_level_exp";
		public static readonly string VocalBase = "vocal_base";
		public static readonly string DanceBase = "dance_base";
		public static readonly string PerfBase = "perf_base";
		public static readonly string VocalBonus = "vocal_bonus";
		public static readonly string DanceBonus = "dance_bonus";
		public static readonly string PerfBonus = "perf_bonus";
		public static readonly string Max1Level = "max1_level";
		public static readonly string Max2Level = "max2_level";
		public static readonly string LimitLevel = "limit_level";
		public static readonly string CardsCount = "cards_count";
		public static readonly string RoadProgress = "road_progress";
		public static readonly string Evolution = "evolution";
		public static readonly string Signed = "signed";
		public static readonly string LessonSkillId = "lesson_skill_id";
		public static readonly string DrefesSkillId = "drefes_skill_id";
		public static readonly string CommentMap = "comment_map";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public int CardId { get; set; }
	/// <summary>
	/// Title and Name are the only string fields besides UserId; every other scalar is an int, a
	/// bool or a DateTime.
	/// </summary>
	public string Title { get; set; }
	public string Name { get; set; }
	public int CharacterId { get; set; }
	public int RareTypeId { get; set; }
	public int IdolTypeId { get; set; }
	public int YearTypeId { get; set; }
	public int UnitId { get; set; }
	/// <summary>
	/// Level, Exp and NextLevelExp are stored exactly as read, and this class derives nothing from
	/// them. A caller who wants a ratio computes it itself. With ints, Exp 50 and NextLevelExp 120
	/// give 50 / 120 = 0, so floating-point division is needed for a fraction.
	/// </summary>
	public int Level { get; set; }
	public int Exp { get; set; }
	public int NextLevelExp { get; set; }
	/// <summary>
	/// Base and bonus are kept as separate values for each stat, and no total is stored. For
	/// example, VocalBase 1200 and VocalBonus 300 stay two properties, and the combined 1500 exists
	/// only if a caller adds them.
	/// </summary>
	public int VocalBase { get; set; }
	public int DanceBase { get; set; }
	public int PerfBase { get; set; }
	public int VocalBonus { get; set; }
	public int DanceBonus { get; set; }
	public int PerfBonus { get; set; }
	/// <summary>
	/// Max1Level, Max2Level and LimitLevel are three separate int caps read as given. No ordering
	/// among them, and no relation to Level, is enforced in this class.
	/// </summary>
	public int Max1Level { get; set; }
	public int Max2Level { get; set; }
	public int LimitLevel { get; set; }
	public int CardsCount { get; set; }
	public int RoadProgress { get; set; }
	/// <summary>
	/// Evolution and Signed are the only bool fields here, both read with Value&lt;bool&gt;.
	/// </summary>
	public bool Evolution { get; set; }
	public bool Signed { get; set; }
	public int LessonSkillId { get; set; }
	public int DrefesSkillId { get; set; }
	/// <summary>
	/// These two properties hold nested entities rather than scalars, and each shares its name with
	/// its type.
	/// </summary>
	public CommentMap CommentMap { get; set; }
	public AssetCodeMap AssetCodeMap { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		CardId = dictionary.Value<int>(ValueKey.CardId);
		Title = dictionary.Value<string>(ValueKey.Title);
		Name = dictionary.Value<string>(ValueKey.Name);
		CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
		RareTypeId = dictionary.Value<int>(ValueKey.RareTypeId);
		IdolTypeId = dictionary.Value<int>(ValueKey.IdolTypeId);
		YearTypeId = dictionary.Value<int>(ValueKey.YearTypeId);
		UnitId = dictionary.Value<int>(ValueKey.UnitId);
		Level = dictionary.Value<int>(ValueKey.Level);
		Exp = dictionary.Value<int>(ValueKey.Exp);
		NextLevelExp = dictionary.Value<int>(ValueKey.NextLevelExp);
		VocalBase = dictionary.Value<int>(ValueKey.VocalBase);
		DanceBase = dictionary.Value<int>(ValueKey.DanceBase);
		PerfBase = dictionary.Value<int>(ValueKey.PerfBase);
		VocalBonus = dictionary.Value<int>(ValueKey.VocalBonus);
		DanceBonus = dictionary.Value<int>(ValueKey.DanceBonus);
		PerfBonus = dictionary.Value<int>(ValueKey.PerfBonus);
		Max1Level = dictionary.Value<int>(ValueKey.Max1Level);
		Max2Level = dictionary.Value<int>(ValueKey.Max2Level);
		LimitLevel = dictionary.Value<int>(ValueKey.LimitLevel);
		CardsCount = dictionary.Value<int>(ValueKey.CardsCount);
		RoadProgress = dictionary.Value<int>(ValueKey.RoadProgress);
		Evolution = dictionary.Value<bool>(ValueKey.Evolution);
		Signed = dictionary.Value<bool>(ValueKey.Signed);
		LessonSkillId = dictionary.Value<int>(ValueKey.LessonSkillId);
		DrefesSkillId = dictionary.Value<int>(ValueKey.DrefesSkillId);
		// Only these two entries go through ConvertToEntity; every other field above is a plain
		// Value<T> read.
		CommentMap = dictionary.ConvertToEntity<CommentMap>(ValueKey.CommentMap);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		// The hook runs after all 31 assignments, so an override can use any of them, including
		// the two converted maps.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
