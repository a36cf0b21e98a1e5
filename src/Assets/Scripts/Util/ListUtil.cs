/*
 * IList helpers that accept null: emptiness and index range checks, plus picking a random element
 * and shuffling in place, both with UnityEngine.Random.
 */
using System.Collections.Generic;

public static class ListUtil
{
    public static bool IsNullOrEmpty<T>(this IList<T> list)
    {
        return list == null || list.Count == 0;
    }

    public static bool IsIndexInside<T>(this IList<T> list, int index)
    {
        return list != null && index >= 0 && index < list.Count;
    }

    /// <summary>
    /// 要素のどれか一つ (空なら既定値)
    /// </summary>
    public static T Random<T>(this IList<T> list)
    {
        if (IsNullOrEmpty(list))
        {
            return default(T);
        }
        // The int overload of Range excludes its maximum, so the index always falls in 0..Count-1.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    /// <summary>
    /// 要素の順番をその場で入れ替える
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        if (list == null)
        {
            return;
        }
        // Fisher–Yates shuffle: each position from the end swaps with a random position at or
        // before it. j may equal i, which leaves that element in place.
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            var tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
