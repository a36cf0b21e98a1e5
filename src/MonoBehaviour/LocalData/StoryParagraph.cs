/*
 * Builds one story paragraph from a parsed dictionary: background, BGM and screen effect are plain
 * strings, the still and the message go through entity conversion, and character positions and
 * motions become dictionaries keyed by each entry's key. Once the message exists, the user-name
 * placeholder in its text is replaced by storyName when one is given, and CharacterToneUtil then
 * adjusts the message.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// ストーリーの段落（背景・スチル・BGM・キャラの配置とモーション・メッセージ・スクリーンエフェクト）
/// </summary>
public class StoryParagraph : Paragraph
{
  private class ValueKey
  {
    public static readonly string Background = "background";
    public static readonly string Still = "still";
    public static readonly string Bgm = "bgm";
    public static readonly string CharaPositions = "chara_positions";
    public static readonly string CharaMotions = "chara_motions";
    public static readonly string Message = "message";
    public static readonly string ScreenEffect = "screen_effect";

    public static readonly string PositionType = "position_type";
    public static readonly string Tween = "tween";
    public static readonly string Active = "active";

    public static readonly string MainMotion = "main_motion";
    public static readonly string SubMotion = "sub_motion";
    public static readonly string Effect = "effect";
  }

  public string Background { get; set; } // 背景のアセットコード
  public StoryStill Still { get; private set; } // スチル（なければ null）
  public string Bgm { get; private set; } // BGMのアセットコード
  public Dictionary<string, StoryCharaPosition> CharaPositions { get; private set; } // キャラのアセットコード別の配置（なければ null）
  public Dictionary<string, StoryCharaMotion> CharaMotions { get; private set; } // キャラのアセットコード別のモーション（なければ null）
  public StoryMessage Message { get; private set; }
  public string ScreenEffect { get; private set; }

  /// <param name="dictionary">段落</param>
  /// <param name="storyName">ストーリーで使うユーザー名（台詞の●●を差し替える）</param>
  public StoryParagraph(IDictionary dictionary, string storyName)
  {
    Background = dictionary.Value<string>(ValueKey.Background);
    Still = dictionary.ConvertToEntity<StoryStill>(ValueKey.Still);
    Bgm = dictionary.Value<string>(ValueKey.Bgm);
    CharaPositions = ParseCharaPositions(dictionary.Value<IDictionary>(ValueKey.CharaPositions));
    CharaMotions = ParseCharaMotions(dictionary.Value<IDictionary>(ValueKey.CharaMotions));
    ScreenEffect = dictionary.Value<string>(ValueKey.ScreenEffect);

    // A missing message becomes a default StoryMessage, so Message is never null after
    // construction.
    Message = dictionary.ConvertToEntity<StoryMessage>(ValueKey.Message) ?? new StoryMessage();
    // A null storyName leaves the placeholder in the text; an empty string removes it.
    if (storyName != null)
    {
      Message.Text = Message.Text.Replace(UserStorySetting.UserNamePlaceHolder, storyName);
    }
    // Runs after the name replacement, so the tone step works on text that already holds the user
    // name.
    CharacterToneUtil.ApplyToStoryMessage(Message);
  }

  private static Dictionary<string, StoryCharaPosition> ParseCharaPositions(IDictionary dictionary)
  {
    // An absent section gives null rather than an empty dictionary, so callers must check for
    // null.
    if (dictionary == null)
    {
      return null;
    }
    var charaPositions = new Dictionary<string, StoryCharaPosition>();
    foreach (DictionaryEntry entry in dictionary)
    {
      var value = entry.Value as IDictionary;
      // Entries whose value is not a dictionary are skipped without error.
      if (value == null)
      {
        continue;
      }
      // Keys are turned into strings with ToString; if two keys give the same string, the later
      // entry overwrites the earlier one.
      charaPositions[entry.Key.ToString()] = new StoryCharaPosition
      {
        PositionType = value.Value<string>(ValueKey.PositionType),
        Tween = value.Value<string>(ValueKey.Tween),
        Active = value.Value<string>(ValueKey.Active),
      };
    }
    return charaPositions;
  }

  private static Dictionary<string, StoryCharaMotion> ParseCharaMotions(IDictionary dictionary)
  {
    if (dictionary == null)
    {
      // Same shape as ParseCharaPositions: null for an absent section and non-dictionary entries
      // skipped.
      return null;
    }
    var charaMotions = new Dictionary<string, StoryCharaMotion>();
    foreach (DictionaryEntry entry in dictionary)
    {
      var value = entry.Value as IDictionary;
      if (value == null)
      {
        continue;
      }
      // Each motion entry reads main motion, sub motion and effect as strings; a later duplicate
      // key overwrites an earlier one.
      charaMotions[entry.Key.ToString()] = new StoryCharaMotion
      {
        MainMotion = value.Value<string>(ValueKey.MainMotion),
        SubMotion = value.Value<string>(ValueKey.SubMotion),
        Effect = value.Value<string>(ValueKey.Effect),
      };
    }
    return charaMotions;
  }
}
