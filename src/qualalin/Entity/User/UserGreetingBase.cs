/*
 * Fills a user's greeting state from a dictionary: an availability flag and time, the current
 * character and event ids, a special-chance flag, two timestamps and a nested per-character count
 * map. Scalars come through Value<T>. The nested map is built by ConvertToEntity into a
 * CharacterIdGreetingCountMap object. Initialize then hands the same dictionary to
 * AfterInitialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserGreetingBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserGreetingBase : IEntity
{
	/// <summary>
	/// The key table is protected so that subclass overrides of AfterInitialize can read these same
	/// entries by key.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string AvailableAt = "available_at";
		public static readonly string Available = "available";
		public static readonly string CharacterIdGreetingCountMap = "character_id_greeting_count_map";
		public static readonly string CurrentCharacterId = "current_character_id";
		public static readonly string CurrentGreetingCharacterEventId = "current_greeting_character_event_id";
		public static readonly string SpecialEventChanceAvailable = "special_event_chance_available";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public DateTime AvailableAt { get; set; }
	public bool Available { get; set; }
	/// <summary>
	/// The property and its type share one name. In the
	/// ConvertToEntity&lt;CharacterIdGreetingCountMap&gt; call below, the generic argument resolves
	/// to the type, not to this property.
	/// </summary>
	public CharacterIdGreetingCountMap CharacterIdGreetingCountMap { get; set; }
	public int CurrentCharacterId { get; set; }
	public int CurrentGreetingCharacterEventId { get; set; }
	public bool SpecialEventChanceAvailable { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		AvailableAt = dictionary.Value<DateTime>(ValueKey.AvailableAt);
		Available = dictionary.Value<bool>(ValueKey.Available);
		// This entry is not a scalar; ConvertToEntity turns the nested value under this key into a
		// CharacterIdGreetingCountMap instance.
		CharacterIdGreetingCountMap = dictionary.ConvertToEntity<CharacterIdGreetingCountMap>(ValueKey.CharacterIdGreetingCountMap);
		CurrentCharacterId = dictionary.Value<int>(ValueKey.CurrentCharacterId);
		CurrentGreetingCharacterEventId = dictionary.Value<int>(ValueKey.CurrentGreetingCharacterEventId);
		SpecialEventChanceAvailable = dictionary.Value<bool>(ValueKey.SpecialEventChanceAvailable);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		// The hook comes after all nine assignments, so an override can rely on the map and ids
		// being set.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
