/*
 * Holds one user-owned card with its catalogue data, progress and stats: ids and type ids, level
 * and experience, base and bonus values for vocal, dance and perf, and three level caps. It also
 * carries counters, evolution and signed flags, two skill ids and two nested maps. Initialize
 * reads thirty-two properties by their ValueKey strings, scalars through Value<T> and the comment
 * and asset code maps through ConvertToEntity. It finishes by calling AfterInitialize, so a
 * subclass works on a fully filled card.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserCardBase : IEntity {

    /// <summary>
    /// There are thirty-two keys, one per property. Adding a field means adding a key here, a
    /// property and an assignment in Initialize, because nothing maps them automatically.
    /// </summary>
    protected class ValueKey {
        public static readonly string UserId                = "user_id";
        public static readonly string CardId                = "card_id";
        public static readonly string Title                 = "title";
        public static readonly string Name                  = "name";
        public static readonly string CharacterId           = "character_id";
        public static readonly string RareTypeId            = "rare_type_id";
        public static readonly string IdolTypeId            = "idol_type_id";
        public static readonly string YearTypeId            = "year_type_id";
        public static readonly string UnitId                = "unit_id";
        public static readonly string Level                 = "level";
        public static readonly string Exp                   = "exp";
        public static readonly string NextLevelExp          = "next_level_exp";
        public static readonly string VocalBase             = "vocal_base";
        public static readonly string DanceBase             = "dance_base";
        public static readonly string PerfBase              = "perf_base";
        public static readonly string VocalBonus            = "vocal_bonus";
        public static readonly string DanceBonus            = "dance_bonus";
        public static readonly string PerfBonus             = "perf_bonus";
        public static readonly string Max1Level             = "max1_level";
        public static readonly string Max2Level             = "max2_level";
        public static readonly string LimitLevel            = "limit_level";
        public static readonly string CardsCount            = "cards_count";
        public static readonly string RoadProgress          = "road_progress";
        public static readonly string Evolution             = "evolution";
        public static readonly string Signed                = "signed";
        public static readonly string LessonSkillId         = "lesson_skill_id";
        public static readonly string DrefesSkillId         = "drefes_skill_id";
        public static readonly string CommentMap            = "comment_map";
        public static readonly string AssetCodeMap          = "asset_code_map";
        public static readonly string IsNotEvolvedImage     = "is_not_evolved_image";
        public static readonly string UpdatedAt             = "updated_at";
        public static readonly string CreatedAt             = "created_at";
    }

    /// <summary>
    /// UserId is a string, matching the string Id on the user entity, while CardId is an int.
    /// </summary>
    public string          UserId                     { get; set; }
    public int             CardId                     { get; set; }
    public string          Title                      { get; set; }
    public string          Name                       { get; set; }
    public int             CharacterId                { get; set; }
    public int             RareTypeId                 { get; set; }
    public int             IdolTypeId                 { get; set; }
    public int             YearTypeId                 { get; set; }
    public int             UnitId                     { get; set; }
    public int             Level                      { get; set; }
    public int             Exp                        { get; set; }
    /// <summary>
    /// NextLevelExp is read from the dictionary, not calculated from Level or Exp, so it is only as
    /// current as the data passed in.
    /// </summary>
    public int             NextLevelExp               { get; set; }
    /// <summary>
    /// Base and bonus values are kept as separate fields for each of vocal, dance and perf, and
    /// Initialize stores them as read without combining them.
    /// </summary>
    public int             VocalBase                  { get; set; }
    public int             DanceBase                  { get; set; }
    public int             PerfBase                   { get; set; }
    public int             VocalBonus                 { get; set; }
    public int             DanceBonus                 { get; set; }
    public int             PerfBonus                  { get; set; }
    /// <summary>
    /// Max1Level, Max2Level and LimitLevel are three independent caps read as given. Initialize
    /// neither orders them nor checks Level against any of them.
    /// </summary>
    public int             Max1Level                  { get; set; }
    public int             Max2Level                  { get; set; }
    public int             LimitLevel                 { get; set; }
    /// <summary>
    /// CardsCount and RoadProgress are plain integers read as given; their ranges are not checked
    /// here.
    /// </summary>
    public int             CardsCount                 { get; set; }
    public int             RoadProgress               { get; set; }
    /// <summary>
    /// Evolution and IsNotEvolvedImage are separate flags, each read from its own key, so neither
    /// is derived from the other.
    /// </summary>
    public bool            Evolution                  { get; set; }
    public bool            Signed                     { get; set; }
    public int             LessonSkillId              { get; set; }
    /// <summary>
    /// DrefesSkillId is read from the key with the same spelling, so keep both spellings in step if
    /// either changes.
    /// </summary>
    public int             DrefesSkillId              { get; set; }
    public CommentMap      CommentMap                 { get; set; }
    public AssetCodeMap    AssetCodeMap               { get; set; }
    public bool            IsNotEvolvedImage          { get; set; }
    public DateTime        UpdatedAt                  { get; set; }
    public DateTime        CreatedAt                  { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                 = dictionary.Value<System.String>(ValueKey.UserId);
        CardId                 = dictionary.Value<System.Int32>(ValueKey.CardId);
        Title                  = dictionary.Value<System.String>(ValueKey.Title);
        Name                   = dictionary.Value<System.String>(ValueKey.Name);
        CharacterId            = dictionary.Value<System.Int32>(ValueKey.CharacterId);
        RareTypeId             = dictionary.Value<System.Int32>(ValueKey.RareTypeId);
        IdolTypeId             = dictionary.Value<System.Int32>(ValueKey.IdolTypeId);
        YearTypeId             = dictionary.Value<System.Int32>(ValueKey.YearTypeId);
        UnitId                 = dictionary.Value<System.Int32>(ValueKey.UnitId);
        Level                  = dictionary.Value<System.Int32>(ValueKey.Level);
        Exp                    = dictionary.Value<System.Int32>(ValueKey.Exp);
        NextLevelExp           = dictionary.Value<System.Int32>(ValueKey.NextLevelExp);
        VocalBase              = dictionary.Value<System.Int32>(ValueKey.VocalBase);
        DanceBase              = dictionary.Value<System.Int32>(ValueKey.DanceBase);
        PerfBase               = dictionary.Value<System.Int32>(ValueKey.PerfBase);
        VocalBonus             = dictionary.Value<System.Int32>(ValueKey.VocalBonus);
        DanceBonus             = dictionary.Value<System.Int32>(ValueKey.DanceBonus);
        PerfBonus              = dictionary.Value<System.Int32>(ValueKey.PerfBonus);
        Max1Level              = dictionary.Value<System.Int32>(ValueKey.Max1Level);
        Max2Level              = dictionary.Value<System.Int32>(ValueKey.Max2Level);
        LimitLevel             = dictionary.Value<System.Int32>(ValueKey.LimitLevel);
        CardsCount             = dictionary.Value<System.Int32>(ValueKey.CardsCount);
        RoadProgress           = dictionary.Value<System.Int32>(ValueKey.RoadProgress);
        Evolution              = dictionary.Value<System.Boolean>(ValueKey.Evolution);
        Signed                 = dictionary.Value<System.Boolean>(ValueKey.Signed);
        LessonSkillId          = dictionary.Value<System.Int32>(ValueKey.LessonSkillId);
        DrefesSkillId          = dictionary.Value<System.Int32>(ValueKey.DrefesSkillId);
        // Both maps are built through ConvertToEntity with their own entity types, unlike the
        // scalar fields read through Value<T>.
        CommentMap             = dictionary.ConvertToEntity<CommentMap>(ValueKey.CommentMap);
        AssetCodeMap           = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        IsNotEvolvedImage      = dictionary.Value<System.Boolean>(ValueKey.IsNotEvolvedImage);
        UpdatedAt              = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
        CreatedAt              = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);

        // This call comes last, so an override can use every card field, including both nested
        // maps, when it reads further keys.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// The hook is empty unless overridden, so a base UserCardBase ends after the assignments.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
