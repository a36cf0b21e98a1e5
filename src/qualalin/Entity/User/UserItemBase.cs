/*
 * Reads one user-item row from a dictionary into properties: the user id, item id, held count and
 * two timestamps. It then calls the AfterInitialize hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserItemBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserItemBase : IEntity
{
	/// <summary>
	/// Unlike the other key tables in this set, this one is private. A derived class cannot
	/// reference ValueKey and must spell out any key it reads in AfterInitialize itself.
	/// </summary>
	private class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string ItemId = "item_id";
		public static readonly string ItemsCount = "items_count";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public int ItemId { get; set; }
	public int ItemsCount { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		ItemId = dictionary.Value<int>(ValueKey.ItemId);
		ItemsCount = dictionary.Value<int>(ValueKey.ItemsCount);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		// AfterInitialize is called only after all five properties are assigned.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
