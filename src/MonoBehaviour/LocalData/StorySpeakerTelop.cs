/*
 * Holds one speaker caption read from a dictionary: Initialize copies the "speaker" entry into
 * Speaker and the "x" entry into X through the GameKit Value helper.
 */
using System.Collections;
using GameKit;

/// <summary>
/// 話者テロップ（メッセージと同時に画面に出す話者名）
/// </summary>
public class StorySpeakerTelop : IEntity
{
  private class ValueKey
  {
    public static readonly string Speaker = "speaker";
    public static readonly string X = "x";
  }

  public string Speaker { get; set; } // 話者名
  public float X { get; set; } // 表示X位置

  public void Initialize(IDictionary dictionary)
  {
    Speaker = dictionary.Value<string>(ValueKey.Speaker);
    X = dictionary.Value<float>(ValueKey.X);
  }
}
