/*
 * Models a story. Its type selects the unlock-animation prefab name and the localized type label.
 * AfterInitialize converts the chapter, bonus and unlock-condition sub-dictionaries into entities,
 * builds one StoryParagraph per paragraph dictionary using the current user's story name, and
 * records what follows: a controller name with its parameters, and a next story id. Paragraphs is
 * only assigned when a paragraph list is present, and NextControllerParameter only when a
 * controller name is present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ストーリーのエンティティ
/// </summary>
public class Story : StoryBase
{
  /// <summary>
  /// ストーリー種別
  /// </summary>
  public enum StoryType
  {
    Main        = 1,
    Event       = 2,
    Character   = 3,
    Tutorial    = 4,
    Login       = 5,
    BirthdayCakeReaction = 6,
    Gacha       = 7,
    Management  = 8,
  }

  /// <summary>
  /// シーズン種別（実質検索用）
  /// </summary>
  public enum Season
  {
    Unknown = 0,
    Spring,
    Summer,
    Autumn,
    Winter,
  }

  /// <summary>
  /// ソート種別
  /// </summary>
  public enum SortType
  {
    OrderNumAsc = 1,
    OrderNumDesc,
    ChapterAscAndOrderNumAsc,
    BeganAtAscAndOrderNumAsc,
    TimeScaleOrderNumAscAndOrderNumAsc,
    BeganAtDescAndOrderNumAsc,
  }

  /// <summary>
  /// 検索用の種別
  /// </summary>
  public enum SearchType
  {
    All = 0,
    Main,
    Event,
    Character,  // キャラストーリー
    Sub,  // サブストーリー
    Gacha,
    EventAndGacha,  // イベントとガチャ
  }

  /// <summary>
  /// 検索用のシーズン種別
  /// </summary>
  public enum SearchSeasonType
  {
    All = 0,
    Spring,
    Summer,
    Autumn,
    Winter,
    Past,
  }

  private class ValueKey
  {
    public static readonly string Paragraphs = "paragraphs";
    public static readonly string Chapter = "chapter";
    public static readonly string Bonus = "bonus";
    public static readonly string UnlockConditionHash = "unlock_condition_hash";
    public static readonly string NextControllerName = "next_controller_name";
    public static readonly string NextControllerParameter = "next_controller_parameter";
    public static readonly string NextStoryId = "next_story_id";
  }

  public bool IsFromLocal;

  public StoryType Type
  {
    // Casts TypeId without a range check, so an unknown id gives an unnamed StoryType that matches
    // none of the cases below.
    get { return (StoryType)TypeId; }
  }

  public List<Paragraph> Paragraphs { get; set; }
  public Chapter Chapter { get; set; }
  public Content Bonus { get; set; }
  public UnlockCondition UnlockCondition { get; set; }

  /// <summary>
  /// ストーリーのアンロックアニメーションに使用するプレハブ名
  /// </summary>
  public string UnlockAnimationPartsRoot
  {
    get
    {
      // Only Main uses the main prefab; every other type, including unknown ids, falls back to the
      // sub prefab.
      if (Type == StoryType.Main)
      {
        return "story_open_main";
      }

      return "story_open_sub";
    }
  }

  public string StoryTypeName
  {
    get
    {
      // Only four types have a label; Tutorial, Login, Management and the rest get an empty
      // string.
      switch (Type)
      {
        case StoryType.Main: return AppLocalization.Get("StoryTypeMain");
        case StoryType.Character: return AppLocalization.Get("StoryTypeCharacter");
        case StoryType.Event: return AppLocalization.Get("StoryTypeEvent");
        case StoryType.Gacha: return AppLocalization.Get("StoryTypeGacha");
      }

      return String.Empty;
    }
  }

  public string NextControllerName { get; private set; }
  public ControllerParameter NextControllerParameter { get; private set; }
  public int NextStoryId { get; private set; }

  protected override void AfterInitialize(IDictionary dictionary)
  {
    Chapter = dictionary.ConvertToEntity<Chapter>(ValueKey.Chapter);
    Bonus = dictionary.ConvertToEntity<Content>(ValueKey.Bonus);
    UnlockCondition = dictionary.ConvertToEntity<UnlockCondition>(ValueKey.UnlockConditionHash);

    // When the dictionary has no list, Paragraphs is not assigned at all, rather than set to an
    // empty list.
    IList paragraphs = dictionary.Value<IList>(ValueKey.Paragraphs);
    if (paragraphs != null)
    {
      Paragraphs = new List<Paragraph>();
      // The foreach casts each element to IDictionary, so a non-dictionary element throws
      // InvalidCastException.
      foreach (IDictionary paragraphDic in paragraphs)
      {
        // Reads the current user's story name for every paragraph, so the user service must
        // already hold a user here.
        Paragraphs.Add(new StoryParagraph(paragraphDic, Service<UserService>.SharedInstance.User.StoryName));
      }
    }

    NextControllerName = dictionary.Value<string>(ValueKey.NextControllerName);
    // A parameter block without a controller name is ignored.
    if (NextControllerName != null)
    {
      NextControllerParameter = new ControllerParameter(dictionary.Value<IDictionary<string, object>>(ValueKey.NextControllerParameter));
    }

    NextStoryId = dictionary.Value<int>(ValueKey.NextStoryId);
  }
}
