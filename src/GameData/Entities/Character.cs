/*
 * Extends the base character record with derived text, asset codes, comments, voice picks and
 * classification checks. AfterInitialize copies ten voice code lists from the payload, and the
 * voice properties draw from those lists through ListUtil.Random. The time-of-day comment
 * properties choose between two comment keys at random on each read. Year type drives most derived
 * values: IsMainSchoolStudent covers ids 1 to 3 and IsOtherSchoolCharacter covers the two other
 * schools, and both feed IsPlayableCharacter and the school label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class Character : CharacterBase
{
    /// <summary>
    /// Keys into AssetCodeMap; public so callers can pass them to GetAssetCodes.
    /// </summary>
    public class AssetCodeKey
    {
        public static readonly string CharacterBlack   = "black";
        public static readonly string CharacterList    = "list";
        public static readonly string CharacterFull    = "full";
        public static readonly string CharacterIcon    = "sd_icon";
        public static readonly string CharacterUnitIcon = "unit_icon";
        public static readonly string CharacterProfileFull = "profile_full";
        public static readonly string CharacterProfileUnit = "profile_funi";
        public static readonly string CharacterSsDefault = "ss_default";
    }

    /// <summary>
    /// Payload keys for the voice code lists read in AfterInitialize.
    /// </summary>
    private class ValueKey
    {
        public static readonly string MainVoiceAssetCodes              = "main_voice_asset_codes";
        public static readonly string MorningVoiceAssetCodes           = "morning_voice_asset_codes";
        public static readonly string AfternoonVoiceAssetCodes         = "afternoon_voice_asset_codes";
        public static readonly string EveningVoiceAssetCodes           = "evening_voice_asset_codes";
        public static readonly string NightVoiceAssetCodes             = "night_voice_asset_codes";
        public static readonly string GeneralVoiceAssetCodes           = "general_voice_asset_codes";
        public static readonly string DressedVoiceAssetCodes           = "dressed_voice_asset_codes";
        public static readonly string SelectedMypageVoiceAssetCodes    = "selected_mypage_voice_asset_codes";
        public static readonly string NotouchVoiceAssetCodes           = "notouch_voice_asset_codes";
        public static readonly string ProfileVoiceAssetCodes           = "profile_voice_asset_codes";
    }

    /// <summary>
    /// Keys inside CommentsMap; each time-of-day comment has two variants, 1 and 2, chosen at
    /// random.
    /// </summary>
    private class CommentKey
    {
        public static readonly string Main       = "main";
        public static readonly string Morning1   = "mo1";
        public static readonly string Morning2   = "mo2";
        public static readonly string Afternoon1 = "af1";
        public static readonly string Afternoon2 = "af2";
        public static readonly string Evening1   = "ev1";
        public static readonly string Evening2   = "ev2";
        public static readonly string Night1     = "ni1";
        public static readonly string Night2     = "ni2";
        public static readonly string GachaUr    = "gacha_ur";
    }

    /// <summary>
    /// These codes are looked up in AssetCodeMap, not in the voice lists, so each resolves by one
    /// key rather than by a random pick.
    /// </summary>
    private class VoiceAssetCodeKey
    {
        public static readonly string DailyLoginBonus = "vo_daily_login_bonus";
        public static readonly string GachaUr         = "vo_gacha_ur";
    }

    /// <summary>
    /// IsMainSchoolStudent treats YearTypeId values 1 to 3 as main-school years, and
    /// IsOtherSchoolCharacter accepts 6 and 7.
    /// </summary>
    public enum YearType
    {
        First       = 1,
        Second      = 2,
        Third       = 3,
        Teacher     = 4,
        Guest       = 5,
        OtherSchool1   = 6,
        OtherSchool2   = 7,
        Other       = 100,
    }
    public enum ClassType
    {
        A = 0,
        B = 1,
    }
    public const int RandomCharacterId = 0;

    /// <summary>
    /// The cast is unchecked, so an id outside the enum gives an unnamed value that matches none of
    /// the named branches below.
    /// </summary>
    public YearType YearTypeValue { get { return (YearType)YearTypeId; } }

    /// <summary>
    /// Enum.Parse accepts "A", "B" or numeric text such as "1"; any other text, or null, throws, so
    /// read this only when ClassTypeName holds a class name.
    /// </summary>
    public ClassType ClassTypeValue { get { return (ClassType)Enum.Parse(typeof(ClassType), ClassTypeName); } }

    public string SchoolAndYearAndClass
    {
        get
        {
            // Main-school years give school, year and class, e.g. YearTypeId 2 and ClassTypeName
            // "B" give the main school name followed by " 2-B". Teachers and the two other schools
            // give a school name and ClassTypeName. Every other year type gives ClassTypeName
            // alone.
            if (this.IsMainSchoolStudent())
            {
                return string.Format("{0} {1}-{2}", AppLocalization.Dictionary.MainSchoolName, YearTypeId, ClassTypeName);
            }
            else if (YearTypeValue == YearType.Teacher)
            {
                return string.Format("{0} {1}", AppLocalization.Dictionary.MainSchoolName, ClassTypeName);
            }
            else if (YearTypeValue == YearType.OtherSchool1)
            {
                return string.Format("{0} {1}", AppLocalization.Dictionary.OtherSchool1Name, ClassTypeName);
            }
            else if (YearTypeValue == YearType.OtherSchool2)
            {
                return string.Format("{0} {1}", AppLocalization.Dictionary.OtherSchool2Name, ClassTypeName);
            }
            else
            {
                return ClassTypeName;
            }
        }
    }

    public string CharacterBlackTextureAssetCode
    {
        get
        {
            return this.AssetCodeMap.AssetCode(AssetCodeKey.CharacterBlack);
        }
    }

    public string CharacterListTextureAssetCode
    {
        get
        {
            return this.AssetCodeMap.AssetCode(AssetCodeKey.CharacterList);
        }
    }

    public string CharacterFullTextureAssetCode
    {
        get
        {
            return this.AssetCodeMap.AssetCode(AssetCodeKey.CharacterFull);
        }
    }

    public string CharacterIconTextureAssetCode
    {
        get
        {
            return this.AssetCodeMap.AssetCode(AssetCodeKey.CharacterIcon);
        }
    }

    public string CharacterUnitIconTextureAssetCode
    {
        get
        {
            return this.AssetCodeMap.AssetCode(AssetCodeKey.CharacterUnitIcon);
        }
    }

    public string CharacterProfileFullTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.CharacterProfileFull);
        }
    }

    public string CharacterProfileUnitTextureAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.CharacterProfileUnit);
        }
    }

    public string CharacterSsDefaultAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.CharacterSsDefault);
        }
    }

    public string CommentMain
    {
        get
        {
            // Returns null when no comment map was loaded.
            if (CommentsMap == null) { return null; }

            return this.CommentsMap.Get(CommentKey.Main);
        }
    }

    public string CommentMorning
    {
        get
        {
            // The int overload of UnityEngine.Random.Range excludes its upper bound, so this
            // yields 1 or 2 with even odds and each read rolls again. The three properties below
            // work the same way.
            var number = UnityEngine.Random.Range(1, 3);

            if (number == 1)
            {
                return this.CommentsMap[CommentKey.Morning1];
            }
            else
            {
                return this.CommentsMap[CommentKey.Morning2];
            }
        }
    }

    public string CommentAfternoon
    {
        get
        {
            var number = UnityEngine.Random.Range(1, 3);

            if (number == 1)
            {
                return this.CommentsMap[CommentKey.Afternoon1];
            }
            else
            {
                return this.CommentsMap[CommentKey.Afternoon2];
            }
        }
    }

    public string CommentEvening
    {
        get
        {
            var number = UnityEngine.Random.Range(1, 3);

            if (number == 1)
            {
                return this.CommentsMap[CommentKey.Evening1];
            }
            else
            {
                return this.CommentsMap[CommentKey.Evening2];
            }
        }
    }

    public string CommentNight
    {
        get
        {
            var number = UnityEngine.Random.Range(1, 3);

            if (number == 1)
            {
                return this.CommentsMap[CommentKey.Night1];
            }
            else
            {
                return this.CommentsMap[CommentKey.Night2];
            }
        }
    }

    public string CommentGachaUr
    {
        get
        {
            if (CommentsMap == null) { return null; }

            return CommentsMap.Get(CommentKey.GachaUr);
        }
    }

    public string VoiceAssetCodeMorning
    {
        get
        {
            // Picks from the list that AfterInitialize stored, so it depends on that hook having
            // run; the other list-based voice properties below work the same way.
            return ListUtil.Random(MorningVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeAfternoon
    {
        get
        {
            return ListUtil.Random(AfternoonVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeEvening
    {
        get
        {
            return ListUtil.Random(EveningVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeNight
    {
        get
        {
            return ListUtil.Random(NightVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeGeneral
    {
        get
        {
            return ListUtil.Random(GeneralVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeDressed
    {
        get
        {
            return ListUtil.Random(DressedVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeSelectedMypage
    {
        get
        {
            return ListUtil.Random(SelectedMypageVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeNotouch
    {
        get
        {
            return ListUtil.Random(NotouchVoiceAssetCodes);
        }
    }

    public string VoiceAssetCodeDailyLoginBonus
    {
        get
        {
            // Read from AssetCodeMap under a single key instead of from a list, so no random
            // choice is made here.
            return AssetCodeMap.AssetCode(VoiceAssetCodeKey.DailyLoginBonus);
        }
    }

    public string VoiceAssetCodeGachaUr
    {
        get
        {
            return AssetCodeMap.AssetCode(VoiceAssetCodeKey.GachaUr);
        }
    }

    public int NoticeCount { get; set; }
    public List<string> MainVoiceAssetCodes { get; set; }
    public List<string> MorningVoiceAssetCodes { get; set; }
    public List<string> AfternoonVoiceAssetCodes { get; set; }
    public List<string> EveningVoiceAssetCodes { get; set; }
    public List<string> NightVoiceAssetCodes { get; set; }
    public List<string> GeneralVoiceAssetCodes { get; set; }
    public List<string> DressedVoiceAssetCodes { get; set; }
    public List<string> SelectedMypageVoiceAssetCodes { get; set; }
    public List<string> NotouchVoiceAssetCodes { get; set; }
    public List<string> ProfileVoiceAssetCodes { get; set; }

    /// <summary>
    /// Each list is read by its own key. The voice properties above draw from these lists, while
    /// MainVoiceAssetCodes and ProfileVoiceAssetCodes are exposed only as lists.
    /// </summary>
    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        this.MainVoiceAssetCodes             = dictionary.List<string>(ValueKey.MainVoiceAssetCodes);
        this.MorningVoiceAssetCodes          = dictionary.List<string>(ValueKey.MorningVoiceAssetCodes);
        this.AfternoonVoiceAssetCodes        = dictionary.List<string>(ValueKey.AfternoonVoiceAssetCodes);
        this.EveningVoiceAssetCodes          = dictionary.List<string>(ValueKey.EveningVoiceAssetCodes);
        this.NightVoiceAssetCodes            = dictionary.List<string>(ValueKey.NightVoiceAssetCodes);
        this.GeneralVoiceAssetCodes          = dictionary.List<string>(ValueKey.GeneralVoiceAssetCodes);
        this.DressedVoiceAssetCodes          = dictionary.List<string>(ValueKey.DressedVoiceAssetCodes);
        this.SelectedMypageVoiceAssetCodes   = dictionary.List<string>(ValueKey.SelectedMypageVoiceAssetCodes);
        this.NotouchVoiceAssetCodes          = dictionary.List<string>(ValueKey.NotouchVoiceAssetCodes);
        this.ProfileVoiceAssetCodes          = dictionary.List<string>(ValueKey.ProfileVoiceAssetCodes);
    }

    /// <summary>
    /// Deferred like Card.GetAssetCodes: keys resolve through the AssetCodeMap indexer only when
    /// the result is enumerated.
    /// </summary>
    public IEnumerable<string> GetAssetCodes(IEnumerable<string> keys)
    {
        return keys.Select(key => AssetCodeMap[key]);
    }

    /// <summary>
    /// Delegates to the static check, which can also test a raw id without a Character instance.
    /// </summary>
    public bool IsMainSchoolStudent()
    {
        return MainSchoolYearTypeIdsContains(YearTypeId);
    }

    public bool IsOtherSchoolCharacter()
    {
        // True only for OtherSchool1 (6) and OtherSchool2 (7); every other value, including
        // unnamed ones, gives false.
        bool otherSchool = false;
        switch (YearTypeValue)
        {
        case YearType.OtherSchool1: case YearType.OtherSchool2:
            otherSchool = true;
            break;
        default:
            otherSchool = false;
            break;
        }

        return otherSchool;
    }

    public bool IsPlayableCharacter()
    {
        // A character must belong to a main-school year or another school and must also be
        // enabled; e.g. a teacher (4) is never playable, whatever Enable says.
        if (!IsMainSchoolStudent() && !IsOtherSchoolCharacter())
        {
            return false;
        }

        if (!Enable)
        {
            return false;
        }

        return true;
    }

    public bool IsBelongToUnit()
    {
        // A UnitId of 0 counts as no unit; any other value, even a negative one, counts as
        // belonging.
        return UnitId != 0;
    }

    public static bool MainSchoolYearTypeIdsContains(int yearTypeId)
    {
        // Tests the raw ids 1, 2 and 3, the First, Second and Third year values, so adding a
        // main-school year to YearType needs this check updated too.
        if (yearTypeId == 1 || yearTypeId == 2 || yearTypeId == 3)
        {
            return true;
        }

        return false;
    }
}
