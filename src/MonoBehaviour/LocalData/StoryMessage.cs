/*
 * Holds one story message and fills it from a parsed dictionary in Initialize, turning string
 * codes into values ready for display: alignment letters into NGUI alignments, hex strings into
 * Colors, size codes into point sizes and the font type into a cached Font. The constructor sets
 * defaults for text, style, alignment, body colour and the telop list. Initialize sets every
 * property except AppFontType, falling back to those defaults where a key is missing or cannot be
 * parsed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GameKit;
using UnityEngine;

/// <summary>
/// 段落のメッセージ（話者・台詞・音声・ウィンドウの見た目）
/// </summary>
public class StoryMessage : IEntity
{
  private class ValueKey
  {
    public static readonly string Name = "name";
    public static readonly string Speaker = "speaker";
    public static readonly string Text = "text";
    public static readonly string Place = "place";
    public static readonly string Sound = "sound";
    public static readonly string WindowType = "window_type";
    public static readonly string TextStyle = "text_style";
    public static readonly string TextSize = "text_size";
    public static readonly string Align = "align";
    public static readonly string TextColorBody = "text_color_body";
    public static readonly string TextColorOutline = "text_color_outline";
    public static readonly string MotionDelay = "motion_delay";
    public static readonly string SpeakerTelops = "speaker_telops";
  }

  /// <summary>
  /// ウィンドウ種別（空ならば通常のメッセージウィンドウ）
  /// </summary>
  public static class WindowTypeString
  {
    public const string None = "none"; // ウィンドウなし
    public const string System = "system"; // システムウィンドウ
  }

  /// <summary>
  /// 文字の書体
  /// </summary>
  public static class TextStyleString
  {
    public const string Normal = "normal";
    public const string Italic = "italic";
  }

  /// <summary>
  /// 文字の配置
  /// </summary>
  public static class AlignString
  {
    /// <summary>
    /// ParseAlign maps "c" and "r"; "l" and any other value, null included, give Left.
    /// </summary>
    public const string Left = "l";
    public const string Center = "c";
    public const string Right = "r";
  }

  /// <summary>
  /// 文字サイズ（TextSize が空ならば DefaultTextSize）
  /// </summary>
  private static readonly Dictionary<string, int> TextSizeMap = new Dictionary<string, int>
  {
    { "s1", 20 },
    { "s2", 24 },
    { "s3", 28 },
  };

  /// <summary>
  /// Used when TextSize is empty or not in TextSizeMap; "s2" gives 24, while "s4" gives 22.
  /// </summary>
  public const int DefaultTextSize = 22;

  public string Name { get; set; } // 話しているキャラのアセットコード（口パクの対象）
  public string Speaker { get; set; } // 話者の表示名
  public string Text { get; set; } // 台詞
  public string Place { get; set; } // 場所
  public string Sound { get; set; } // 音声・効果音のアセットコード
  public string WindowType { get; set; }
  public string TextStyle { get; set; }
  public string TextSize { get; set; }
  /// <summary>
  /// Not set by Initialize, so it stays at its default, SkipStd, unless assigned elsewhere.
  /// </summary>
  public AppFont.FontType AppFontType { get; set; }
  public NGUIText.Alignment Align { get; set; }
  public Color TextColorBody { get; set; }
  /// <summary>
  /// Nullable, unlike the body colour, which falls back to white; null means no outline colour was
  /// given.
  /// </summary>
  public Color? TextColorOutline { get; set; }
  public float MotionDelay { get; set; } // 音声・モーション・メッセージを開始するまでの秒数
  public List<StorySpeakerTelop> SpeakerTelops { get; set; }

  public Font Font
  {
    get { return AppFont.Get(AppFontType); }
  }

  public FontStyle Style
  {
    // Only the exact string "italic" gives italic; any other value, null included, is normal.
    get { return TextStyle == TextStyleString.Italic ? FontStyle.Italic : FontStyle.Normal; }
  }

  public int TextSizeInt
  {
    get
    {
      int size;
      if (!string.IsNullOrEmpty(TextSize) && TextSizeMap.TryGetValue(TextSize, out size))
      {
        return size;
      }
      return DefaultTextSize;
    }
  }

  public StoryMessage()
  {
    Text = string.Empty;
    TextStyle = TextStyleString.Normal;
    Align = NGUIText.Alignment.Left;
    TextColorBody = Color.white;
    SpeakerTelops = new List<StorySpeakerTelop>();
  }

  public void Initialize(IDictionary dictionary)
  {
    Name = dictionary.Value<string>(ValueKey.Name);
    Speaker = dictionary.Value<string>(ValueKey.Speaker);
    Text = dictionary.Value<string>(ValueKey.Text) ?? string.Empty;
    Place = dictionary.Value<string>(ValueKey.Place);
    var sound = dictionary.Value<string>(ValueKey.Sound);
    // An empty sound code is stored as null, so callers check one case only.
    Sound = string.IsNullOrEmpty(sound) ? null : sound;
    WindowType = dictionary.Value<string>(ValueKey.WindowType);
    // A missing style becomes "normal", matching the constructor default.
    TextStyle = dictionary.Value<string>(ValueKey.TextStyle) ?? TextStyleString.Normal;
    TextSize = dictionary.Value<string>(ValueKey.TextSize);
    Align = ParseAlign(dictionary.Value<string>(ValueKey.Align));
    TextColorBody = ParseColor(dictionary.Value<string>(ValueKey.TextColorBody)) ?? Color.white;
    TextColorOutline = ParseColor(dictionary.Value<string>(ValueKey.TextColorOutline));
    MotionDelay = dictionary.Value<float>(ValueKey.MotionDelay);
    // Replaces the constructor's empty list with whatever the conversion returns.
    SpeakerTelops = dictionary.ConvertToEntityList<StorySpeakerTelop>(ValueKey.SpeakerTelops);
  }

  private static NGUIText.Alignment ParseAlign(string align)
  {
    switch (align)
    {
      case AlignString.Center: return NGUIText.Alignment.Center;
      case AlignString.Right: return NGUIText.Alignment.Right;
      default: return NGUIText.Alignment.Left;
    }
  }

  /// <summary>
  /// "#RRGGBB" / "RRGGBBAA" 形式の色（空ならば null）
  /// </summary>
  private static Color? ParseColor(string hex)
  {
    if (string.IsNullOrEmpty(hex))
    {
      return null;
    }
    // TrimStart strips every leading '#', so the lengths below count hex digits only.
    hex = hex.TrimStart('#');
    uint value;
    // Lengths other than 6 or 8, such as the short form "fff", or non-hex text give null, which
    // Initialize turns into white for the body colour.
    if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
    {
      return null;
    }
    if (hex.Length == 6)
    {
      // Six digits get an opaque alpha byte: "#FF8000" becomes 0xFF8000FF.
      value = (value << 8) | 0xff;
    }
    // Bytes are read from high to low as R, G, B, A; 0xFF8000FF gives r 1, g 128/255 (about
    // 0.502), b 0, a 1.
    return new Color(((value >> 24) & 0xff) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
  }
}
