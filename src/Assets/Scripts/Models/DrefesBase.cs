/*
 * Entity base that reads id, name, and creation and update times from a decoded dictionary. After
 * that it calls the virtual AfterInitialize, where a subclass can read further keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class DrefesBase : IEntity
{
	public DrefesBase()
	{

	}

	public int Id {
		get;
		set;
	}
	
	public string Name {
		get;
		set;
	}
	
	public DateTime CreatedAt {
		get;
		set;
	}
	
	public DateTime UpdatedAt {
		get;
		set;
	}
	
	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);

		// Runs last, so an override already sees the base fields filled.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{

	}

	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string GiftIdRatioMap = "gift_id_ratio_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}
}
