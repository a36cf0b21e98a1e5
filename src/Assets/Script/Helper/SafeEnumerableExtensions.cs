/*
 * Copies a sequence into a new list so it can be enumerated while the source changes.
 */
using System.Collections.Generic;

/// <summary>
/// 列挙の途中で元のコレクションが変わっても影響を受けないように列挙する
/// </summary>
public static class SafeEnumerableExtensions
{
    /// <summary>
    /// 元のコレクションの複製を列挙する(null は空として扱う)
    /// </summary>
    public static IEnumerable<T> AsSafeEnumerable<T>(this IEnumerable<T> source)
    {
        if (source == null)
        {
            // A null source gives an empty array, so foreach needs no null check.
            return new T[0];
        }
        // The copy is taken at call time; later changes to the source do not affect it.
        return new List<T>(source);
    }
}
