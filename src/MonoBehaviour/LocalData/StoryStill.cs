/*
 * Holds how one still image is shown in a story paragraph, read from a dictionary in Initialize.
 * The data covers the asset code, an optional horizontal move animation, whether the still appears
 * together with the message, and its size.
 */
using System.Collections;
using GameKit;

/// <summary>
/// 段落で表示するスチル
/// </summary>
public class StoryStill : IEntity
{
  private class ValueKey
  {
    public static readonly string Still = "still";
    public static readonly string StillAnimationName = "still_animation_name";
    public static readonly string StillAnimationToX = "still_animation_to_x";
    public static readonly string StillAnimationDuration = "still_animation_duration";
    public static readonly string StillWithMessage = "still_with_message";
    public static readonly string StillWidth = "still_width";
    public static readonly string StillHeight = "still_height";
  }

  public string Still { get; set; } // スチルのアセットコード
  public string StillAnimationName { get; set; } // スチル移動アニメーション
  public float StillAnimationToX { get; set; } // スチル移動アニメーションの到着座標
  public float StillAnimationDuration { get; set; } // スチル移動アニメーションの秒数
  public bool StillWithMessage { get; set; } // スチルをメッセージと同時に表示する
  public int StillWidth { get; set; } // スチル横幅
  public int StillHeight { get; set; } // スチル高さ

  public StoryStill()
  {
    // The default of 1 second survives Initialize when the dictionary has no duration key.
    StillAnimationDuration = 1;
  }

  public void Initialize(IDictionary dictionary)
  {
    Still = dictionary.Value<string>(ValueKey.Still);
    StillAnimationName = dictionary.Value<string>(ValueKey.StillAnimationName);
    StillAnimationToX = dictionary.Value<float>(ValueKey.StillAnimationToX);
    // Only the duration is read behind an IsContains check. A missing duration therefore keeps the
    // constructor's 1 instead of taking whatever Value returns for an absent key.
    if (dictionary.IsContains(ValueKey.StillAnimationDuration))
    {
      StillAnimationDuration = dictionary.Value<float>(ValueKey.StillAnimationDuration);
    }
    StillWithMessage = dictionary.Value<bool>(ValueKey.StillWithMessage);
    StillWidth = dictionary.Value<int>(ValueKey.StillWidth);
    StillHeight = dictionary.Value<int>(ValueKey.StillHeight);
  }
}
