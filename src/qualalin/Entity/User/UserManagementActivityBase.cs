/*
 * Maps a user's progress on one management activity. It reads the user and activity ids, a nested
 * card-to-completed-count map built with ConvertToEntity, and two timestamps. Initialize assigns
 * these in key-table order, then calls AfterInitialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserManagementActivityBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserManagementActivityBase : IEntity
{
	/// <summary>
	/// The key table is protected, so an AfterInitialize override can read any of these entries by
	/// the same strings.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string ActivityId = "activity_id";
		public static readonly string CardIdCompletedCountMap = "card_id_completed_count_map";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public int ActivityId { get; set; }
	public CardIdCompletedCountMap CardIdCompletedCountMap { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		ActivityId = dictionary.Value<int>(ValueKey.ActivityId);
		// The completed-count map is nested data, so it is converted into its own entity type
		// instead of being read with Value<T>.
		CardIdCompletedCountMap = dictionary.ConvertToEntity<CardIdCompletedCountMap>(ValueKey.CardIdCompletedCountMap);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
