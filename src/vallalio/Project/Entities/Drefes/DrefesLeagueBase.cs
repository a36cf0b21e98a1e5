/*
 * Holds one league period read from a dictionary. Initialize copies the id, name and four
 * timestamps with Value<T>, then hands the dictionary to the AfterInitialize hook, which does
 * nothing in this base class.
 */
using GameKit;

/// <summary>
/// Implements IEntity; a subclass adds loading by overriding AfterInitialize.
/// </summary>
public class DrefesLeagueBase : IEntity
{
	/// <summary>Valueのキー</summary>
	protected class ValueKey
	{
		/// <summary>id</summary>
		public static readonly string Id = "id";

		/// <summary>name</summary>
		public static readonly string Name = "name";

		/// <summary>began_at</summary>
		public static readonly string BeganAt = "began_at";

		/// <summary>ended_at</summary>
		public static readonly string EndedAt = "ended_at";

		/// <summary>created_at</summary>
		public static readonly string CreatedAt = "created_at";

		/// <summary>updated_at</summary>
		public static readonly string UpdatedAt = "updated_at";
	}

	/// <summary>デフォルトコンストラクタ</summary>
	public DrefesLeagueBase()
	{
	}

	/// <summary>id</summary>
	public int Id { get; set; }

	/// <summary>name</summary>
	public string Name { get; set; }

	/// <summary>began_at</summary>
	public System.DateTime BeganAt { get; set; }

	/// <summary>ended_at</summary>
	public System.DateTime EndedAt { get; set; }

	/// <summary>created_at</summary>
	public System.DateTime CreatedAt { get; set; }

	/// <summary>updated_at</summary>
	public System.DateTime UpdatedAt { get; set; }

	/// <summary>初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		// All six properties are replaced on each call.
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		// BeganAt and EndedAt are taken as stored; nothing here checks that the league ends after
		// it begins.
		BeganAt = dictionary.Value<System.DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<System.DateTime>(ValueKey.EndedAt);
		CreatedAt = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
		// Runs after every property above is assigned.
		AfterInitialize(dictionary);
	}

	/// <summary>後続データの初期化</summary>
	/// <param name="dictionary">受け取り用の連想配列</param>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
}
