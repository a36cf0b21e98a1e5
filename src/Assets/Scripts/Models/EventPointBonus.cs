/*
 * Point bonus entry for an event: the point, the first-only flag and a Content, all set from the
 * decoded dictionary by Initialize.
 */
using System.Collections;
using System.Collections.Generic;


///<summary>
///イベントのポイント報酬マスターデータクラス
///</summary>
public class EventPointBonus : IEntity
{
	public EventPointBonus()
	{
	}

	/// <summary>
	/// 報酬ポイント
	/// </summary>
	public int Point {
		get;
		set;
	}

	/// <summary>
	/// ユーザーごとに1回のみ？
	/// </summary>
	public bool FirstOnly {
		get;
		set;
	}

	public Content Content {
		get;
		set;
	}
	
	public void Initialize(IDictionary dictionary)
	{
		Point = dictionary.Value<int>(ValueKey.Point);
		FirstOnly = dictionary.Value<bool>(ValueKey.FirstOnly);
		// Called without a key, unlike every other conversion in this entity.
		Content = dictionary.ConvertToEntity<Content>();
	}
	
	private class ValueKey
	{
		public static readonly string Point = "point";
		public static readonly string FirstOnly = "first_only";
	}
}
