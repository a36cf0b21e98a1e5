/// <summary>
/// Holds asset codes as static readonly strings, grouped by region into BGM, sound effects, one
/// voice, one motion set, animations, backgrounds and two single entries. Most codes are the field
/// name in lowercase with underscores and a prefix per kind (bgm_, se_, vo_, l2d_, animation_,
/// bg_), and PreloadAssetCodeLists and PreloadAssetCodeMap refer to these fields instead of
/// repeating the text. Being static readonly rather than const, the values are read at run time and
/// set by the type initializer before first use.
/// </summary>
public static class PreloadAssetCodes
{
  #region BGM

  public static readonly string BGMLiveBackstage = "bgm_live_backstage";
  public static readonly string BGMLiveExtraGame = "bgm_live_extra_game";
  public static readonly string BGMLive = "bgm_live";
  /// <summary>
  /// BGMMain and the story BGM codes below are reached through PreloadAssetCodeMap's AssetName keys
  /// rather than through a scene list in PreloadAssetCodeLists.
  /// </summary>
  public static readonly string BGMMain = "bgm_main";
  public static readonly string BGMStoryBatabata = "bgm_story_batabata";
  public static readonly string BGMStoryHope = "bgm_story_hope";
  public static readonly string BGMStoryKincho = "bgm_story_kincho";
  public static readonly string BGMStoryNodoka = "bgm_story_nodoka";
  public static readonly string BGMStoryOrdinary = "bgm_story_ordinary";
  public static readonly string BGMStorySad = "bgm_story_sad";
  public static readonly string BGMSuccess = "bgm_success";
  public static readonly string BGMDrefes = "bgm_drefes";
  public static readonly string BGMGacha = "bgm_gacha";

  #endregion

  #region SE

  public static readonly string SEAlert = "se_alert";
  public static readonly string SEAnnounce = "se_announce";
  public static readonly string SEAppeal = "se_appeal";
  public static readonly string SEBack = "se_back";
  public static readonly string SEBubble = "se_bubble";
  public static readonly string SEBurst = "se_burst";
  /// <summary>
  /// SECheerShort is preloaded by Live, LiveExtraGame, while SECheer is preloaded by Gacha; the two
  /// are separate codes.
  /// </summary>
  public static readonly string SECheerShort = "se_cheer_short";
  public static readonly string SECheer = "se_cheer";
  public static readonly string SEChime = "se_chime";
  public static readonly string SECombo1 = "se_combo1";
  public static readonly string SECombo2 = "se_combo2";
  public static readonly string SECombo3 = "se_combo3";
  public static readonly string SECombo4 = "se_combo4";
  public static readonly string SECombo5 = "se_combo5";
  public static readonly string SEConfirm = "se_confirm";
  /// <summary>
  /// The gacha rank codes put an underscore before the digit (se_gacha_rank_1), unlike SECombo1
  /// (se_combo1) or SEGetCard3 (se_get_card3), which append it directly; copy the exact text when
  /// adding a rank.
  /// </summary>
  public static readonly string SEGachaRank1 = "se_gacha_rank_1";
  public static readonly string SEGachaRank2 = "se_gacha_rank_2";
  public static readonly string SEGachaRank3 = "se_gacha_rank_3";
  public static readonly string SEGetCard = "se_get_card";
  public static readonly string SEGetCard3 = "se_get_card3";
  public static readonly string SEGetCard5 = "se_get_card5";
  public static readonly string SEGrow = "se_grow";
  public static readonly string SEJewel = "se_jewel";
  /// <summary>
  /// LevelUp is written as levelup in the code text, without an underscore, for both the card and
  /// the user variants.
  /// </summary>
  public static readonly string SELevelUpCard = "se_levelup_card";
  public static readonly string SELevelUpUser = "se_levelup_user";
  public static readonly string SELiveExtraGameCombo1 = "se_live_extra_game_combo1";
  public static readonly string SELiveExtraGameCombo2 = "se_live_extra_game_combo2";
  public static readonly string SELiveExtraGameCombo3 = "se_live_extra_game_combo3";
  public static readonly string SELiveExtraGameCombo4 = "se_live_extra_game_combo4";
  public static readonly string SELiveExtraGameCombo5 = "se_live_extra_game_combo5";
  public static readonly string SELiveExtraGameMiss = "se_live_extra_game_miss";
  public static readonly string SEOK = "se_ok";
  public static readonly string SEOpen = "se_open";
  public static readonly string SEPluck = "se_pluck";
  public static readonly string SERingEcho = "se_ring_echo";
  public static readonly string SERoadFillShort = "se_road_fill_short";
  public static readonly string SERoadFill = "se_road_fill";
  public static readonly string SEShine = "se_shine";
  public static readonly string SESkill = "se_skill";
  public static readonly string SESkill2 = "se_skill2";
  public static readonly string SESlash = "se_slash";
  public static readonly string SESlide = "se_slide";
  /// <summary>
  /// SESlide2 and SESlider are distinct codes (se_slide2 and se_slider); Globals preloads SESlider
  /// and Battle preloads SESlide.
  /// </summary>
  public static readonly string SESlide2 = "se_slide2";
  public static readonly string SESlider = "se_slider";
  public static readonly string SESpin = "se_spin";
  public static readonly string SETap = "se_tap";
  public static readonly string SETwinkle = "se_twinkle";
  public static readonly string SECheerLoop = "se_cheer_loop";
  public static readonly string SEGaugeUp = "se_gauge_up";
  public static readonly string SEGaugeDown = "se_gauge_down";
  public static readonly string SELeagueDown = "se_league_down";
  public static readonly string SEDownPoint = "se_down_point";

  #endregion

  #region Voice

  public static readonly string VoiceSubaruOther5 = "vo_subaru_other_5";

  #endregion

  #region Live2D

  /// <summary>
  /// Listed in Globals and also mapped by PreloadAssetCodeMap under AssetName.Live2DMainmotions, so
  /// both paths yield the same string.
  /// </summary>
  public static readonly string Live2DMainmotions = "l2d_mainmotions";

  #endregion

  #region Animation

  public static readonly string AnimationCardLevelUp = "animation_card_level_up";
  public static readonly string AnimationRoadOpen = "animation_road_open";
  public static readonly string AnimationCardLimitBreak = "animation_card_limit_break";
  public static readonly string AnimationGachaScene1 = "animation_gacha_scene1";
  public static readonly string AnimationGachaScene2 = "animation_gacha_scene2";
  public static readonly string AnimationGachaScene3 = "animation_gacha_scene3";
  public static readonly string AnimationGachaScene4 = "animation_gacha_scene4";
  public static readonly string AnimationGachaScene5 = "animation_gacha_scene5";
  /// <summary>
  /// The field name says HintLoading but the code text is animation_loading; match asset files by
  /// the string, not the field name.
  /// </summary>
  public static readonly string AnimationHintLoading = "animation_loading";
  public static readonly string AnimationUnlockStory = "animation_unlock_story";
  public static readonly string AnimationEventPopup = "animation_event_popup";
  public static readonly string AnimationEventResult = "animation_event_result";
  public static readonly string AnimationFever = "animation_fever";
  public static readonly string AnimationLoveRankup = "animation_love_rankup";
  public static readonly string AnimationProduceStart = "animation_produce_start";
  public static readonly string AnimationCharacterEffect = "animation_character_effect";
  public static readonly string AnimationBattle = "animation_battle";
  public static readonly string AnimationLive = "animation_live";
  public static readonly string AnimationLiveAppear = "animation_live_appear";
  public static readonly string AnimationDailyLoginBonus = "animation_daily_login_bonus";
  public static readonly string AnimationUserRankup = "animation_user_rankup";
  /// <summary>
  /// The appear animation and the extra game animation are separate codes; Live preloads the appear
  /// one and LiveExtraGame the other.
  /// </summary>
  public static readonly string AnimationLiveExtraGameAppear = "animation_live_extra_game_appear";
  public static readonly string AnimationLiveExtraGame = "animation_live_extra_game";

  #endregion

  #region Background

  /// <summary>
  /// Each background field number matches the first number in its code, and every code ends in _2,
  /// e.g. Background1 is bg_1_2 and Background36 is bg_36_2.
  /// </summary>
  public static readonly string Background1 = "bg_1_2";
  public static readonly string Background5 = "bg_5_2";
  public static readonly string Background18 = "bg_18_2";
  public static readonly string Background20 = "bg_20_2";
  public static readonly string Background23 = "bg_23_2";
  public static readonly string Background26 = "bg_26_2";
  public static readonly string Background27 = "bg_27_2";
  public static readonly string Background28 = "bg_28_2";
  public static readonly string Background32 = "bg_32_2";
  public static readonly string Background36 = "bg_36_2";

  #endregion

  public static readonly string CharacterNameStore = "character_name_store";

  /// <summary>
  /// Among the lists in PreloadAssetCodeLists, only Gacha preloads this font code.
  /// </summary>
  public static readonly string FontCometStdB = "font_cometstd_b";
}
