/*
 * Holds one skill record built from a key-value dictionary. Initialize reads each property under
 * the snake_case key kept in the nested ValueKey class, then calls AfterInitialize so a subclass
 * can read further keys. Until Initialize runs, the properties keep their language defaults: 0,
 * null, or DateTime.MinValue.
 */
using GameKit;

/// <summary>DrefesSkillのBase</summary>
public class DrefesSkillBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected static class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>description</summary>
		public static readonly string Description = "description";

		/// <summary>type_id</summary>
		public static readonly string TypeId = "type_id";

		/// <summary>happen_rate</summary>
		public static readonly string HappenRate = "happen_rate";

		/// <summary>effect_rate</summary>
		public static readonly string EffectRate = "effect_rate";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesSkillBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>description</summary>
	public string Description { get; set; }

	/// <summary>type_id</summary>
	public int TypeId { get; set; }

	/// <summary>happen_rate</summary>
	public float HappenRate { get; set; }

	/// <summary>effect_rate</summary>
	public float EffectRate { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// Every property declared here is assigned on each call, so calling Initialize again with
		// another dictionary overwrites all earlier values rather than merging with them.
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		TypeId = dictionary.Value<int>(ValueKey.TypeId);
		// HappenRate and EffectRate are read as float through the same Value<T> lookup as the
		// integer fields, and no scaling or range check is applied here.
		HappenRate = dictionary.Value<float>(ValueKey.HappenRate);
		EffectRate = dictionary.Value<float>(ValueKey.EffectRate);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		// Runs last, so an override sees every base property already filled; the base version does
		// nothing.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
