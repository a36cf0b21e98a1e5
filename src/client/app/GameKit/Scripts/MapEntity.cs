/*
 * Base for entities backed by a single dictionary, which subclasses fill in Initialize. The
 * indexer throws on a missing key, while Get returns the default value instead. Add throws when
 * the key already exists.
 */
using System.Collections;
using System.Collections.Generic;

using GameKit;

public abstract class MapEntity<TKey, TValue> : IEntity
{
	protected Dictionary<TKey, TValue> map = new Dictionary<TKey, TValue> ();
	public Dictionary<TKey, TValue> Map {
		get {
			return map;
		}
	}

	public abstract void Initialize (IDictionary dictionary);

	public TValue this [TKey key] {
		get {
			return map [key];
		}
	}

	public bool ContainsKey (TKey key)
	{
		return map.ContainsKey (key);
	}

	public TValue Get (TKey key)
	{
		var value = default(TValue);
		map.TryGetValue (key, out value);
		return value;
	}

	public void Add (TKey key, TValue value)
	{
		map.Add (key, value);
	}
}
