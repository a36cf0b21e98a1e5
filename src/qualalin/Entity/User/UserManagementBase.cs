/*
 * Holds a user's overall management state read from a dictionary: two id lists via List<int>, two
 * nested maps via ConvertToEntity, and two timestamps. Each property is assigned directly from its
 * converter's result. AfterInitialize then receives the raw dictionary for any further fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserManagementBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserManagementBase : IEntity
{
	/// <summary>
	/// Each string names the dictionary entry for the property of the same name. The table is
	/// protected for use by subclasses.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string ReleasedManagementIds = "released_management_ids";
		public static readonly string CardIdManagedCountMap = "card_id_managed_count_map";
		public static readonly string ManagementIdLastManagedCardIdMap = "management_id_last_managed_card_id_map";
		public static readonly string NextManagementActivityIds = "next_management_activity_ids";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public List<int> ReleasedManagementIds { get; set; }
	public CardIdManagedCountMap CardIdManagedCountMap { get; set; }
	public ManagementIdLastManagedCardIdMap ManagementIdLastManagedCardIdMap { get; set; }
	public List<int> NextManagementActivityIds { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		// Both id sequences, released management ids and next activity ids, are read with
		// List<int>.
		ReleasedManagementIds = dictionary.List<int>(ValueKey.ReleasedManagementIds);
		// The two maps are built independently. Neither depends on the other or on the lists, so
		// their order here carries no meaning.
		CardIdManagedCountMap = dictionary.ConvertToEntity<CardIdManagedCountMap>(ValueKey.CardIdManagedCountMap);
		ManagementIdLastManagedCardIdMap = dictionary.ConvertToEntity<ManagementIdLastManagedCardIdMap>(ValueKey.ManagementIdLastManagedCardIdMap);
		NextManagementActivityIds = dictionary.List<int>(ValueKey.NextManagementActivityIds);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		// The hook runs last, so overrides see both lists and both maps already filled.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
