/*
 * Models a forum topic: its type from TypeId, its title and character entities, and the latest
 * post's user name, text and time. AfterInitialize reads all of these from a dictionary using the
 * ValueKey keys. TitleWithSeqNum combines the title entity's name with the thread number, so it
 * needs TopicTitle to be set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 話題エンティティクラス
/// </summary>
public class Topic : TopicBase
{
  private class ValueKey
  {
    public static readonly string TopicTitle = "topic_title";
    public static readonly string Character = "character";
    public static readonly string LatestUserName = "latest_user_name";
    public static readonly string LatestPostText = "latest_post_text";
    public static readonly string LatestPostTime = "latest_post_time";
  }

  public enum TopicType
  {
    General = 1,
    Character = 2,
    Event = 3,
  }

  public TopicType Type { get { return (TopicType)TypeId; } }

  public TopicTitle TopicTitle { get; set; }

  public Character Character { get; set; }

  public string LatestUserName { get; set; }

  public string LatestPostText { get; set; }

  public DateTime? LatestPostTime { get; set; }

  /// <summary>
  /// タイトルとスレッド番号
  /// </summary>
  public string TitleWithSeqNum {
    get
    {
      // Only threads past the first get a suffix. SeqNum 3 with title name Chat gives "Chat - 3",
      // while 1 or less gives just "Chat".
      if (SeqNum > 1)
      {
        return TopicTitle.Name + String.Format(" - {0}", SeqNum);
      }
      else
      {
        return TopicTitle.Name;
      }
    }
  }

  protected override void AfterInitialize(IDictionary dictionary)
  {
    TopicTitle = dictionary.ConvertToEntity<TopicTitle>(ValueKey.TopicTitle);
    Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
    LatestUserName = dictionary.Value<string>(ValueKey.LatestUserName);
    LatestPostText = dictionary.Value<string>(ValueKey.LatestPostText);
    LatestPostTime = dictionary.Value<DateTime?>(ValueKey.LatestPostTime);
  }
}
