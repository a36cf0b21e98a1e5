/*
 * Returns one Font per FontType, loading Resources/Fonts/ plus its name on first use and caching
 * it. If the resource is missing, a new Font with that name is cached instead, so later calls do
 * not retry the load; a cached font Unity reports as destroyed is loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アプリで使うフォント
/// Resources/Fonts/ のフォントを読み込み、種類ごとにキャッシュする
/// </summary>
public static class AppFont
{
    public enum FontType
    {
        /// <summary>標準のフォント</summary>
        SkipStd,
        /// <summary>特別な口調のキャラクター用のフォント</summary>
        LyraStd,
    }

    private static readonly Dictionary<FontType, string> fontNames = new Dictionary<FontType, string>
    {
        { FontType.SkipStd, "SkipStd" },
        { FontType.LyraStd, "LyraStd" },
    };

    private static readonly Dictionary<FontType, Font> cache = new Dictionary<FontType, Font>();

    public static Font Get(FontType fontType)
    {
        Font font;
        if (cache.TryGetValue(fontType, out font) && font != null)
        {
            return font;
        }
        // Every FontType value needs an entry in fontNames, since the indexer throws for a missing
        // key.
        string fontName = fontNames[fontType];
        font = Resources.Load<Font>("Fonts/" + fontName);
        if (font == null)
        {
            font = new Font(fontName);
        }
        cache[fontType] = font;
        return font;
    }
}
