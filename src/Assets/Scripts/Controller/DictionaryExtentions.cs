using System.Collections.Generic;

public static class DictionaryExtentions
{
	/// <summary>
	/// Adds every pair of the other dictionary, replacing the values of keys already present.
	/// </summary>
	public static void Merge<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, Dictionary<TKey, TValue> other)
	{
		if (other == null)
		{
			return;
		}
		foreach (var pair in other)
		{
			dictionary[pair.Key] = pair.Value;
		}
	}

	/// <summary>
	/// Adds the pair, replacing the value when the key is already present.
	/// </summary>
	public static void Merge<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
	{
		dictionary[key] = value;
	}
}
