/*
 * Turns one dictionary of a user's current management state into typed properties: several ids, a
 * list of item ids, a fever flag and four timestamps. Initialize copies scalars with Value<T> and
 * the list with List<T>, each under the key named in ValueKey. It finishes by calling
 * AfterInitialize with the same dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserCurrentManagementBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserCurrentManagementBase : IEntity
{
	/// <summary>
	/// Each string is the dictionary key for the property of the same name. The table is protected,
	/// so derived classes can reuse these keys inside AfterInitialize.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string ManagementId = "management_id";
		public static readonly string ActivityId = "activity_id";
		public static readonly string CardId = "card_id";
		public static readonly string EffectiveItemIds = "effective_item_ids";
		public static readonly string Fever = "fever";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public int ManagementId { get; set; }
	public int ActivityId { get; set; }
	public int CardId { get; set; }
	public List<int> EffectiveItemIds { get; set; }
	public bool Fever { get; set; }
	public DateTime BeganAt { get; set; }
	public DateTime EndedAt { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		ManagementId = dictionary.Value<int>(ValueKey.ManagementId);
		ActivityId = dictionary.Value<int>(ValueKey.ActivityId);
		CardId = dictionary.Value<int>(ValueKey.CardId);
		// EffectiveItemIds is the only member here read through List<int> rather than Value<T>,
		// because its entry holds a sequence of ids instead of a single scalar.
		EffectiveItemIds = dictionary.List<int>(ValueKey.EffectiveItemIds);
		Fever = dictionary.Value<bool>(ValueKey.Fever);
		BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		// AfterInitialize runs last, so an override sees every property above already assigned.
		// Moving this call earlier would hand the override a half-filled object.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
