/*
 * Extension helpers for IDictionary that accept null: an emptiness check, a reverse lookup by
 * value, and a lookup of a key by its position in enumeration order.
 */
using System.Collections.Generic;

public static class DictionaryUtil
{
    public static bool IsNullOrEmpty<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
    {
        return dictionary == null || dictionary.Count == 0;
    }

    /// <summary>
    /// 値を持つ最初のキー (無ければ既定値)
    /// </summary>
    public static TKey FindKeyByValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TValue value)
    {
        if (dictionary == null)
        {
            return default(TKey);
        }
        // The default equality comparer handles null values and types that define their own
        // Equals. With duplicate values, the first key met in enumeration wins. A miss returns
        // default(TKey), which looks the same as a real default key.
        var comparer = EqualityComparer<TValue>.Default;
        foreach (var pair in dictionary)
        {
            if (comparer.Equals(pair.Value, value))
            {
                return pair.Key;
            }
        }
        return default(TKey);
    }

    public static bool IsIndexInside<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, int index)
    {
        return dictionary != null && index >= 0 && index < dictionary.Count;
    }

    /// <summary>
    /// 並び順で index 番目のキー (範囲外なら既定値)
    /// </summary>
    public static TKey FindKeyByIndex<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, int index)
    {
        if (!IsIndexInside(dictionary, index))
        {
            return default(TKey);
        }
        // Walks the Keys enumeration while counting positions; for example, keys a, b, c with
        // index 1 return b. The position follows the dictionary's enumeration order, which
        // Dictionary does not guarantee to match insertion order.
        int i = 0;
        foreach (var key in dictionary.Keys)
        {
            if (i == index)
            {
                return key;
            }
            i++;
        }
        return default(TKey);
    }
}
