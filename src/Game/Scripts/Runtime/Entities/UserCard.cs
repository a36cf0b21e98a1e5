/*
 * Extends the base card entity with stats, love points, skills, before-and-after growth values and
 * nested character and unit info, all read in AfterInitialize. Most asset-code properties look up
 * a fixed key in the base AssetCodeMap. GetLazyAssetCodes maps key lists through the same map and
 * removes codes already loaded eagerly. The three Point methods pick the base, unit-skill or
 * all-skills variant of a stat by IdolType, so the values read in AfterInitialize are what they
 * return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UnityEngine;

public class UserCard : UserCardBase
{
	/// <summary>
	/// Public keys into the card's AssetCodeMap. The properties below use them, and callers can
	/// pass them to GetLazyAssetCodes.
	/// </summary>
	public class AssetCodeKey
	{
		public static readonly string List = "list";

		public static readonly string Detail = "detail";

		public static readonly string DetailNormal = "detail_n";

		public static readonly string DetailEvolved = "detail_e";

		public static readonly string Full = "full";

		public static readonly string Icon = "icon";

		public static readonly string Sd = "sd";

		public static readonly string SdNormal = "sd_n";

		public static readonly string SdEvolved = "sd_e";

		public static readonly string CharacterIcon = "character_icon";

		public static readonly string GachaBackground = "gacha_bg";

		public static readonly string LiveStartVoice = "vo_live_start";

		public static readonly string SkillVoice = "vo_skill";

		public static readonly string WinVoice = "vo_win";

		public static readonly string LoseVoice = "vo_lose";

		public static readonly string WinVoice2 = "vo_win2";

		public static readonly string LoseVoice2 = "vo_lose2";

		public static readonly string EvolutionVoice = "vo_evolution";

		public static readonly string RankupVoice = "vo_user_rankup";
	}

	/// <summary>
	/// Keys of the initialization dictionary. The exceptions are "n" and "e", which are looked up
	/// in CommentMap by the Comment property.
	/// </summary>
	private class ValueKey
	{
		public static readonly string Dance = "dance";

		public static readonly string Vocal = "vocal";

		public static readonly string Perf = "perf";

		public static readonly string ExchangePoint = "exchange_point";

		public static readonly string CommentNormal = "n";

		public static readonly string CommentEvolution = "e";

		public static readonly string Character = "character";

		public static readonly string LovePoint = "love_point";

		public static readonly string MaxLovePoint = "max_love_point";

		public static readonly string BeforeLevel = "before_level";

		public static readonly string BeforeExp = "before_exp";

		public static readonly string BeforeNextLevelExp = "before_next_level_exp";

		public static readonly string GotExp = "got_exp";

		public static readonly string BeforeDance = "before_dance";

		public static readonly string BeforeVocal = "before_vocal";

		public static readonly string BeforePerf = "before_perf";

		public static readonly string SkillId = "skill_id";

		public static readonly string SkillTurn = "skill_turn";

		public static readonly string LessonSkill = "lesson_skill";

		public static readonly string DrefesSkill = "drefes_skill";

		public static readonly string DanceWithUnitSkill = "dance_with_unit_skill";

		public static readonly string DanceWithAllSkills = "dance_with_all_skills";

		public static readonly string VocalWithUnitSkill = "vocal_with_unit_skill";

		public static readonly string VocalWithAllSkills = "vocal_with_all_skills";

		public static readonly string PerfWithUnitSkill = "perf_with_unit_skill";

		public static readonly string PerfWithAllSkills = "perf_with_all_skills";

        public static readonly string CardIndex = "card_index";

		public static readonly string NewFlag = "new_flag";

		public static readonly string InAlbum = "in_album";

		public static readonly string Retrievable = "retrievable?";

		public static readonly string CardUnitInfo = "card_unit_info";

		public static readonly string CardManagementInfo = "card_management_info";
	}

	/// <summary>
	/// Matches the highest case of CardsCountSpriteName, which maps 5 to "add_star_max".
	/// </summary>
	public static readonly int MaxCardsCount = 5;

	public Card.RareType RareType => (Card.RareType)RareTypeId;

	public IdolType IdolType => (IdolType)IdolTypeId;

	public int Dance { get; set; }

	public int Vocal { get; set; }

	public int Perf { get; set; }

	public int ExchangePoint { get; set; }

	public int LovePoint { get; set; }

	public int MaxLovePoint { get; set; }

	public LessonSkill LessonSkill { get; set; }

	public DrefesSkill DrefesSkill { get; set; }

	public Character Character { get; set; }

	public int BeforeLevel { get; set; }

    public int BeforeExp { get; set; }

    public int BeforeNextLevelExp { get; set; }

	public int BeforeDance { get; set; }

	public int BeforeVocal { get; set; }

	public int BeforePerf { get; set; }

	public int GotExp { get; set; }

	public int SkillId { get; private set; }

	public int SkillTurn { get; private set; }

	public int DanceWithUnitSkill { get; set; }

	public int DanceWithAllSkills { get; set; }

	public int VocalWithUnitSkill { get; set; }

	public int VocalWithAllSkills { get; set; }

	public int PerfWithUnitSkill { get; set; }

	public int PerfWithAllSkills { get; set; }

	public int CardIndex { get; private set; }

	public bool NewFlag { get; private set; }

	public bool InAlbum { get; private set; }

	public bool Retrievable { get; private set; }

	public CardUnitInfo CardUnitInfo { get; set; }

	public CardManagementInfo CardManagementInfo { get; set; }

    /// <summary>
    /// A null or empty Title gives Name alone. Otherwise the title is bracketed with no space, e.g.
    /// Title "A" and Name "B" give "[A]B".
    /// </summary>
    public string FullName {
		get {
			if(string.IsNullOrEmpty(Title))
            {
                return Name;
            } else {			
		        return string.Format("[{0}]{1}", Title, Name);
			}
		}
	}

	/// <summary>
	/// Counts 2 to 4 map to add_star_01 to 03, and 5 to add_star_max. Counts 0 and 1, and any value
	/// outside 0 to 5, give null.
	/// </summary>
	public string CardsCountSpriteName {
        get {
			switch(CardsCount)
			{
				case 0:
					return null;
				case 1:
					return null;
				case 2:
					return "add_star_01";
				case 3:
					return "add_star_02";
				case 4:
					return "add_star_03";
				case 5:
					return "add_star_max";
				default:
					return null;
			}
		}
	}

	public string GachaBgTextureAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.GachaBackground);

	public string MiniCharacterAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.Sd);

	/// <summary>
	/// Unlike the other asset-code properties, this one checks the key first and returns null when
	/// "sd_n" is absent from the map.
	/// </summary>
	public string MiniCharacterNormalAssetCode
	{
		get
		{
			if (AssetCodeMap.AssetCodeDictionary.ContainsKey(AssetCodeKey.SdNormal))
			{
				return AssetCodeMap.AssetCode(AssetCodeKey.SdNormal);
			}
			return null;
		}
	}

	public string MiniCharacterEvolvedAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.SdEvolved);

	public string TransparentFullAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.Full);

	public string IconAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.Icon);

	public string CardListTextureAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.List);

	public string CardDetailTextureAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.Detail);

	public string CardDetailNormalTextureAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.DetailNormal);

	public string CardDetailEvolvedTextureAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.DetailEvolved);

	public string CardCharacterIconTextureAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.CharacterIcon);

	public string LiveStartVoiceAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.LiveStartVoice);

	public string SkillVoiceAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.SkillVoice);

	public string WinVoiceAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.WinVoice);

	public string LoseVoiceAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.LoseVoice);

	public string WinVoiceAssetCode2 => AssetCodeMap.AssetCode(AssetCodeKey.WinVoice2);

	public string LoseVoiceAssetCode2 => AssetCodeMap.AssetCode(AssetCodeKey.LoseVoice2);

	public string EvolutionVoiceAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.EvolutionVoice);

	public string RankupVoiceAssetCode => AssetCodeMap.AssetCode(AssetCodeKey.RankupVoice);

	/// <summary>
	/// Null when there is no CommentMap. The evolved text "e" is used only when the card is evolved
	/// and IsNotEvolvedImage is false; every other case gets the normal text "n".
	/// </summary>
	public string Comment
	{
		get
		{
			if (CommentMap == null)
			{
				return null;
			}
			if (Evolution && !IsNotEvolvedImage)
			{
				return CommentMap.Get(ValueKey.CommentEvolution);
			}
			return CommentMap.Get(ValueKey.CommentNormal);
		}
	}

	/// <summary>
	/// Delegates to Character with this card's YearTypeId, so Character must have been set by
	/// AfterInitialize.
	/// </summary>
	public bool IsMainSchoolStudent()
	{
		return Character.MainSchoolYearTypeIdsContains(YearTypeId);
	}

	/// <summary>
	/// Maps each lazy key to its code through the AssetCodeMap indexer. When eager keys are given,
	/// it drops any code that an eager key also maps to, comparing codes rather than keys. Example:
	/// lazy {"full","icon"} with eager {"icon"} leaves only the "full" code, or nothing if both
	/// keys share one code. The lazy mapping runs only when the result is enumerated.
	/// </summary>
	public IEnumerable<string> GetLazyAssetCodes(IEnumerable<string> lazyKeys, IEnumerable<string> eagerKeys = null)
	{
		IEnumerable<string> source = from key in lazyKeys
			select AssetCodeMap[key];
		if (eagerKeys != null)
		{
			// The eager set is built here, immediately, so later enumeration filters against codes
			// fixed at call time.
			HashSet<string> eagerCodes = new HashSet<string>(from key in eagerKeys
				select AssetCodeMap[key]);
			return source.Where((string code) => !eagerCodes.Contains(code));
		}
		return source;
	}

	/// <summary>
	/// Runs after the base initialization. Character, LessonSkill, DrefesSkill, CardUnitInfo and
	/// CardManagementInfo are converted into nested entities from their own keys. The remaining
	/// members are plain ints and bools. SkillId and SkillTurn are not assigned here.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		Dance = dictionary.Value<int>(ValueKey.Dance);
		Vocal = dictionary.Value<int>(ValueKey.Vocal);
		Perf = dictionary.Value<int>(ValueKey.Perf);
		DanceWithUnitSkill = dictionary.Value<int>(ValueKey.DanceWithUnitSkill);
		DanceWithAllSkills = dictionary.Value<int>(ValueKey.DanceWithAllSkills);
		VocalWithUnitSkill = dictionary.Value<int>(ValueKey.VocalWithUnitSkill);
		VocalWithAllSkills = dictionary.Value<int>(ValueKey.VocalWithAllSkills);
		PerfWithUnitSkill = dictionary.Value<int>(ValueKey.PerfWithUnitSkill);
		PerfWithAllSkills = dictionary.Value<int>(ValueKey.PerfWithAllSkills);
		ExchangePoint = dictionary.Value<int>(ValueKey.ExchangePoint);
		LovePoint = dictionary.Value<int>(ValueKey.LovePoint);
		MaxLovePoint = dictionary.Value<int>(ValueKey.MaxLovePoint);
		Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
		LessonSkill = dictionary.ConvertToEntity<LessonSkill>(ValueKey.LessonSkill);
		DrefesSkill = dictionary.ConvertToEntity<DrefesSkill>(ValueKey.DrefesSkill);
		CardIndex = dictionary.Value<int>(ValueKey.CardIndex);
		NewFlag = dictionary.Value<bool>(ValueKey.NewFlag);
		InAlbum = dictionary.Value<bool>(ValueKey.InAlbum);
		// The key string includes the trailing question mark.
		Retrievable = dictionary.Value<bool>(ValueKey.Retrievable);
		BeforeLevel = dictionary.Value<int>(ValueKey.BeforeLevel);
		BeforeNextLevelExp = dictionary.Value<int>(ValueKey.BeforeNextLevelExp);
		BeforeExp = dictionary.Value<int>(ValueKey.BeforeExp);
		BeforeDance = dictionary.Value<int>(ValueKey.BeforeDance);
		BeforeVocal = dictionary.Value<int>(ValueKey.BeforeVocal);
		BeforePerf = dictionary.Value<int>(ValueKey.BeforePerf);
		GotExp = dictionary.Value<int>(ValueKey.GotExp);
		CardUnitInfo = dictionary.ConvertToEntity<CardUnitInfo>(ValueKey.CardUnitInfo);
		CardManagementInfo = dictionary.ConvertToEntity<CardManagementInfo>(ValueKey.CardManagementInfo);
	}

	/// <summary>
	/// Dance, Vocal and Perf return the matching base stat; any other IdolType returns 0.
	/// </summary>
	public int Point(IdolType idolType)
	{
		return idolType switch
		{
			IdolType.Dance => Dance,
			IdolType.Vocal => Vocal,
			IdolType.Perf => Perf,
			_ => 0,
		};
	}

	/// <summary>
	/// Same mapping as Point, but returns the values with unit skills applied; other types give 0.
	/// </summary>
	public int PointWithUnitSkill(IdolType idolType)
	{
		return idolType switch
		{
			IdolType.Dance => DanceWithUnitSkill,
			IdolType.Vocal => VocalWithUnitSkill,
			IdolType.Perf => PerfWithUnitSkill,
			_ => 0,
		};
	}

	/// <summary>
	/// Same mapping as Point, but returns the values with all skills applied; other types give 0.
	/// </summary>
	public int PointWithAllSkills(IdolType idolType)
	{
		return idolType switch
		{
			IdolType.Dance => DanceWithAllSkills,
			IdolType.Vocal => VocalWithAllSkills,
			IdolType.Perf => PerfWithAllSkills,
			_ => 0,
		};
	}
}
