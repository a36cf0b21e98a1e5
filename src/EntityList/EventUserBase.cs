/*
 * Loads a user-to-event link record. The user id is kept as a string while the event id is an int,
 * and both are read through the dictionary helpers along with two timestamps before
 * AfterInitialize runs.
 */
using System;
using System.Collections;
using GameKit;

public class EventUserBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string EventId = "event_id";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	public string UserId
	{
		get;
		set;
	}

	public int EventId
	{
		get;
		set;
	}

	public DateTime UpdatedAt
	{
		get;
		set;
	}

	public DateTime CreatedAt
	{
		get;
		set;
	}

	public void Initialize(IDictionary dictionary)
	{
		// Unlike the other ids in these records, this one is read as text, not converted to int.
		UserId = dictionary.Value<string>(ValueKey.UserId);
		EventId = dictionary.Value<int>(ValueKey.EventId);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
