/*
 * Maps each AppColor.Type to a fixed RGBA color in a static table, which Get reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アプリで使う文字などの色
/// </summary>
public static class AppColor
{
    public enum Type
    {
        White,
        Gray,
        DarkBlue,
        LightBlue,
        LightRed,
    }

    private static readonly Dictionary<Type, Color> colors = new Dictionary<Type, Color>
    {
        { Type.White, new Color(1f, 1f, 1f, 1f) },
        { Type.Gray, new Color(0.6f, 0.6f, 0.6f, 1f) },
        { Type.DarkBlue, new Color(0.137f, 0.204f, 0.4f, 1f) },
        { Type.LightBlue, new Color(0.251f, 0.667f, 0.902f, 1f) },
        { Type.LightRed, new Color(0.941f, 0.353f, 0.392f, 1f) },
    };

    public static Color Get(Type type)
    {
        // Indexing throws KeyNotFoundException for a value with no entry, such as an integer cast
        // to Type outside the five listed.
        return colors[type];
    }
}
