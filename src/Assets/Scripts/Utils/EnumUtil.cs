/*
 * Typed wrappers over System.Enum that convert ints and strings to T and list its values.
 */
using System;

/// <summary>
/// 列挙型の値の変換
/// </summary>
public static class EnumUtil<T> where T : struct
{
    /// <summary>
    /// 数値を列挙型の値にする
    /// </summary>
    public static T Parse(int value)
    {
        // Integers not defined in T are returned as they are, without a check.
        return (T)Enum.ToObject(typeof(T), value);
    }

    /// <summary>
    /// 名前(または数値の文字列)を列挙型の値にする
    /// </summary>
    public static T Parse(string value)
    {
        // Matching ignores case, and an unknown name throws.
        return (T)Enum.Parse(typeof(T), value, true);
    }

    public static T[] Values()
    {
        return (T[])Enum.GetValues(typeof(T));
    }
}
