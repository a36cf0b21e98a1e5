/*
 * Groups asset code strings from PreloadAssetCodes into named lists: one shared Globals list and
 * one list per scene such as Road, Gacha, Quest, Live and Battle. Each entry copies the text of a
 * static readonly string field, so the lists hold code text, not field names. A code may appear in
 * several lists (SERoadFill is in Road, Quest and Battle, BGMLive in Live and Battle), and Mypage,
 * Story and EventNormal are empty. Each field is a readonly reference to a mutable List, so any
 * caller that adds or removes items changes that list for every later reader.
 */
using System.Collections.Generic;

public class PreloadAssetCodeLists
{
  #region Globals

  /// <summary>
  /// Built in this class's type initializer; reading each PreloadAssetCodes field first runs that
  /// class's initializer, so every entry is already set rather than null when the list is filled.
  /// </summary>
  public static readonly List<string> Globals = new List<string>()
    {
      PreloadAssetCodes.Live2DMainmotions,
      PreloadAssetCodes.AnimationHintLoading,

      PreloadAssetCodes.CharacterNameStore,

      PreloadAssetCodes.SEAlert,
      PreloadAssetCodes.SEBack,
      PreloadAssetCodes.SEConfirm,
      PreloadAssetCodes.SEOK,
      PreloadAssetCodes.SEOpen,
      PreloadAssetCodes.SESlider,
      PreloadAssetCodes.SETap,
    };

  #endregion

  #region Scene

  /// <summary>
  /// An empty list still exists, so code that iterates it gets zero items rather than a null
  /// reference.
  /// </summary>
  public static readonly List<string> Mypage = new List<string>()
    {
    };

  public static readonly List<string> Road = new List<string>()
    {
      PreloadAssetCodes.SERoadFill,

      PreloadAssetCodes.AnimationRoadOpen,
    };

  public static readonly List<string> Story = new List<string>()
    {
    };

  public static readonly List<string> Gacha = new List<string>()
    {
      PreloadAssetCodes.BGMGacha,

      PreloadAssetCodes.AnimationGachaScene1,
      PreloadAssetCodes.AnimationGachaScene2,
      PreloadAssetCodes.AnimationGachaScene3,
      PreloadAssetCodes.AnimationGachaScene4,
      PreloadAssetCodes.AnimationGachaScene5,

      PreloadAssetCodes.SEGachaRank1,
      PreloadAssetCodes.SEGachaRank2,
      PreloadAssetCodes.SEGachaRank3,

      PreloadAssetCodes.SEGetCard,
      PreloadAssetCodes.SECheer,

      PreloadAssetCodes.FontCometStdB,
    };

  public static readonly List<string> Quest = new List<string>()
    {
      PreloadAssetCodes.BGMSuccess,

      PreloadAssetCodes.SERoadFill,
      PreloadAssetCodes.SECombo1,
      PreloadAssetCodes.SECombo2,
      PreloadAssetCodes.SECombo3,
      PreloadAssetCodes.SECombo4,
      PreloadAssetCodes.SECombo5,
      PreloadAssetCodes.SEJewel,

      //背景演出
      PreloadAssetCodes.AnimationCharacterEffect,
    };

  /// <summary>
  /// BeforeLive and BeforeBattle hold the same single code, BGMLiveBackstage.
  /// </summary>
  public static readonly List<string> BeforeLive = new List<string>()
    {
      PreloadAssetCodes.BGMLiveBackstage
    };

  /// <summary>
  /// Also carries the extra-game appear animation and its BGM, so BGMLiveExtraGame is listed both
  /// here and in LiveExtraGame.
  /// </summary>
  public static readonly List<string> Live = new List<string>()
    {
      PreloadAssetCodes.AnimationLive,
      PreloadAssetCodes.AnimationLiveExtraGameAppear,
      PreloadAssetCodes.BGMLiveExtraGame,
      PreloadAssetCodes.BGMLive,

      PreloadAssetCodes.SEAppeal,
      PreloadAssetCodes.SEAnnounce,
      PreloadAssetCodes.SECheerShort,
      PreloadAssetCodes.SESpin,
      PreloadAssetCodes.SESkill2,
      PreloadAssetCodes.SEShine,
      PreloadAssetCodes.SECheerLoop,
    };

  /// <summary>
  /// Shares SEAppeal, SECheerShort, SESpin, SECheerLoop and BGMLiveExtraGame with Live, but uses
  /// SESkill where Live uses SESkill2.
  /// </summary>
  public static readonly List<string> LiveExtraGame = new List<string>()
    {
      PreloadAssetCodes.AnimationLiveExtraGame,

      PreloadAssetCodes.BGMLiveExtraGame,

      PreloadAssetCodes.SEAppeal,
      PreloadAssetCodes.SEBubble,
      PreloadAssetCodes.SEBurst,
      PreloadAssetCodes.SECheerShort,
      PreloadAssetCodes.SEPluck,
      PreloadAssetCodes.SERingEcho,
      PreloadAssetCodes.SESpin,
      PreloadAssetCodes.SESkill,
      PreloadAssetCodes.SECheerLoop,
      PreloadAssetCodes.SELiveExtraGameCombo1,
      PreloadAssetCodes.SELiveExtraGameCombo2,
      PreloadAssetCodes.SELiveExtraGameCombo3,
      PreloadAssetCodes.SELiveExtraGameCombo4,
      PreloadAssetCodes.SELiveExtraGameCombo5,
      PreloadAssetCodes.SELiveExtraGameMiss,
    };

  public static readonly List<string> BeforeBattle = new List<string>()
    {
      PreloadAssetCodes.BGMLiveBackstage
    };

  public static readonly List<string> Battle = new List<string>()
    {
      PreloadAssetCodes.AnimationBattle,

      PreloadAssetCodes.BGMLive,
      PreloadAssetCodes.SESlide,
      PreloadAssetCodes.SEShine,
      PreloadAssetCodes.SESlash,
      PreloadAssetCodes.SESpin,
      PreloadAssetCodes.SESkill2,
      PreloadAssetCodes.SESkill,

      PreloadAssetCodes.SERoadFill,
      PreloadAssetCodes.SERoadFillShort,

      PreloadAssetCodes.SEAppeal,
      PreloadAssetCodes.SEBubble,
      PreloadAssetCodes.SEBurst,

      PreloadAssetCodes.SELevelUpUser,
      PreloadAssetCodes.SEGaugeUp,
      PreloadAssetCodes.SEGaugeDown,
      PreloadAssetCodes.SELeagueDown,
      PreloadAssetCodes.SEDownPoint,
    };

  public static readonly List<string> EventNormal = new List<string>()
    {
    };

  #endregion
}
