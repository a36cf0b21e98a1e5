/*
 * Loads a jewel record keyed by a plain "id" entry rather than a user id. It holds a nested count
 * map converted through ConvertToEntity and two timestamps, and AfterInitialize runs after all
 * four are set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserJewelBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserJewelBase : IEntity
{
	/// <summary>
	/// Each string is the dictionary entry that its like-named property comes from. The table is
	/// protected so subclasses can reuse the keys.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string CountMap = "count_map";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string Id { get; set; }
	public CountMap CountMap { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<string>(ValueKey.Id);
		// CountMap is built from a nested value rather than read as a scalar.
		CountMap = dictionary.ConvertToEntity<CountMap>(ValueKey.CountMap);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
