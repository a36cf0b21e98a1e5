/*
 * Static front end over AudioPlayService for background music and sound effects. GetBGMAssetCode
 * and GetSEAssetCode map enum members to asset codes. The overloads fill in defaults: volume 1.0,
 * looping for BGM and no looping for SE. Every path ends in the private Play, which chooses
 * PlayLoop or PlayOnce. No public method passes a key, so everything played here is keyed by the
 * class name, and StopBGM stops by that key.
 */
using GameKit;
using UnityEngine;

/// <summary>
/// 共通のオーディオ再生用コンポーネント
/// よく使われるオーディオはここに再生関数を書いていこう
/// </summary>
public static class CommonAudioPlayer
{
	/// <summary>
	/// 再生する。
	/// </summary>
	static void Play(AudioPlayService.AudioLayerType type, string  assetCode, string key = null, bool stopPreviousAudio = false, float volume = 1.0f, float delay = 0.0f, bool isLoop = false)
	{
		// An omitted or empty key becomes the name "CommonAudioPlayer", so all audio started
		// through this class shares one key.
		if(string.IsNullOrEmpty(key))
		{
			key = typeof(CommonAudioPlayer).Name;
		}

		// isLoop alone decides between PlayLoop and PlayOnce; the other arguments are passed
		// through unchanged.
		if(isLoop)
		{
			Service<AudioPlayService>.SharedInstance.PlayLoop(key, assetCode, type, stopPreviousAudio, volume, delay);
		}else
		{
			Service<AudioPlayService>.SharedInstance.PlayOnce(key, assetCode, type, stopPreviousAudio, volume, delay);
		}
	}

	// -- BGM ------------------------------

	/// <summary>
	/// BGMの種類
	/// </summary>
	public enum BGMType
	{
		/// <summary>
		/// Top maps to a LocalAssetService code, while Main, Live and Success map to
		/// PreloadAssetCodes.
		/// </summary>
		Top,
		Main,
		Live,
		Success,
	}

	/// <summary>
	/// BGMを再生
	/// </summary>
	public static void PlayBGM(BGMType bgmType, float volume)
	{
		// BGM picked by type always loops.
		PlayBGM(GetBGMAssetCode(bgmType), volume, true);
	}

	public static void PlayBGM(BGMType bgmType)
	{
		PlayBGM(bgmType, 1.0f);
	}

	/// <summary>
	/// assetCodeで指定したBGMを再生
	/// </summary>
	public static void PlayBGM(string assetCode, float volume = 1.0f, bool isLoop = true)
	{
		// Assetが指定されない場合はreturn
		if (string.IsNullOrEmpty(assetCode))
		{
			// A null or empty code plays nothing and raises no error.
			return;
		}

		// すでに再生中の場合はreturn
		if (Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.BGM, assetCode, false))
		{
			// If the same code is already playing on the BGM layer, the call returns here. The
			// track does not restart, and the new volume and loop values are ignored.
			return;
		}

        // BGM passes stopPreviousAudio true, whereas the SE path passes false.
        Play(AudioPlayService.AudioLayerType.BGM, assetCode, stopPreviousAudio:true, volume:volume, isLoop: isLoop);
	}

	/// <summary>
	/// A non-null dictionary is stored in AudioAssetStore before playback starts. A null dictionary
	/// skips that step, and the call then behaves like the three-argument overload.
	/// </summary>
	public static void PlayBGM(string assetCode, float volume, bool isLoop, System.Collections.Generic.Dictionary<string, Asset> assetDictionary) { if (assetDictionary != null) { AudioAssetStore.SharedInstance.Store(assetDictionary); } PlayBGM(assetCode, volume, isLoop); }

	public static void StopBGM()
	{
		// Stops by the shared class-name key, while StopSE stops by the SE layer.
		Service<AudioPlayService>.SharedInstance.Stop(typeof(CommonAudioPlayer).Name);
	}

	// -- SE ------------------------------

	/// <summary>
	///	SEの種類
	/// </summary>
	public enum SEType
	{
		/// <summary>
		/// Members take implicit values from 0 in declaration order. GetSEAssetCode maps by member,
		/// so each new member also needs a case there; without one it falls back to SEOK.
		/// </summary>
		Alert,
		Announce,
		Appeal,
		Back,
		Bubble,
		Burst,
		CheerShort,
		Cheer,
		Chime,
		Combo1,
		Combo2,
		Combo3,
		Combo4,
		Combo5,
		Confirm,
		DownPoint,
		GachaRank1,
		GachaRank2,
		GachaRank3,
		GaugeDown,
		GaugeUp,
		GetCard,
		GetCard3,
		GetCard5,
		Grow,
		Jewel,
		LeagueDown,
		LevelUpCard,
		LevelUpUser,
		LiveExtraGameCombo1,
		LiveExtraGameCombo2,
		LiveExtraGameCombo3,
		LiveExtraGameCombo4,
		LiveExtraGameCombo5,
		LiveExtraGameMiss,
		OK,
		Open,
		Pluck,
		RingEcho,
		RoadFill,
		RoadFillShort,
		Shine,
		Skill,
		Skill2,
		Slash,
		Slide,
		Slide2,
		Slider,
		Spin,
		Tap,
		Twinkle,
        CheerLoop,
	}

	public static void PlaySE(SEType seType, float volume, bool isLoop)
	{
		// The shorter SE overloads default to volume 1.0 and no looping.
		PlaySE(GetSEAssetCode(seType), volume, isLoop);
	}

    public static void PlaySE(SEType seType, float volume)
    {
        PlaySE(GetSEAssetCode(seType), volume, false);
    }

	public static void PlaySE(SEType seType)
	{
		PlaySE(GetSEAssetCode(seType), 1.0f, false);
	}

	/// <summary>
	/// アセットコードを指定してSEを再生
	/// </summary>
	public static void PlaySE(string preloadAssetCode, float volume, bool isLoop)
	{
        Play(AudioPlayService.AudioLayerType.SE, preloadAssetCode, stopPreviousAudio:false, volume:volume, isLoop:isLoop);
	}

    public static void PlaySE(string preloadAssetCode)
    {
        PlaySE(preloadAssetCode, 1.0f, false);
    }

	/// <summary>
	/// SEを止める
	/// </summary>
	public static void StopSE()
	{
		// Stops by the SE layer rather than by key.
		Service<AudioPlayService>.SharedInstance.Stop(AudioPlayService.AudioLayerType.SE);
	}

	/// <summary>
	/// すべて停止する
	/// </summary>
	public static void StopAll()
	{
		Service<AudioPlayService>.SharedInstance.StopAll();
	}

	/// <summary>
	/// BGMType からアセットコードを取得するやつ
	/// </summary>
	public static string GetBGMAssetCode(BGMType bgmType)
	{
		// A value with no case, such as an integer cast to BGMType outside 0 to 3, falls back to
		// BGMMain.
		switch (bgmType)
		{
			case BGMType.Top:
				return LocalAssetService.AssetCode.BGMTop;
			case BGMType.Main:
				return PreloadAssetCodes.BGMMain;
			case BGMType.Live:
				return PreloadAssetCodes.BGMLive;
			case BGMType.Success:
				return PreloadAssetCodes.BGMSuccess;
			default:
				return PreloadAssetCodes.BGMMain;
		}
	}

	/// <summary>
	/// SEType からアセットコードを取得する
	/// </summary>
	public static string GetSEAssetCode(SEType seType)
	{
		// Each member maps to the PreloadAssetCodes entry with the same name and an SE prefix.
		switch (seType)
		{
			case SEType.Alert:
				return PreloadAssetCodes.SEAlert;
			case SEType.Announce:
				return PreloadAssetCodes.SEAnnounce;
			case SEType.Appeal:
				return PreloadAssetCodes.SEAppeal;
			case SEType.Back:
				return PreloadAssetCodes.SEBack;
			case SEType.Bubble:
				return PreloadAssetCodes.SEBubble;
			case SEType.Burst:
				return PreloadAssetCodes.SEBurst;
			case SEType.CheerShort:
				return PreloadAssetCodes.SECheerShort;
			case SEType.Cheer:
				return PreloadAssetCodes.SECheer;
			case SEType.Chime:
				return PreloadAssetCodes.SEChime;
			case SEType.Combo1:
				return PreloadAssetCodes.SECombo1;
			case SEType.Combo2:
				return PreloadAssetCodes.SECombo2;
			case SEType.Combo3:
				return PreloadAssetCodes.SECombo3;
			case SEType.Combo4:
				return PreloadAssetCodes.SECombo4;
			case SEType.Combo5:
				return PreloadAssetCodes.SECombo5;
			case SEType.Confirm:
				return PreloadAssetCodes.SEConfirm;
			case SEType.DownPoint:
				return PreloadAssetCodes.SEDownPoint;
			case SEType.GachaRank1:
				return PreloadAssetCodes.SEGachaRank1;
			case SEType.GachaRank2:
				return PreloadAssetCodes.SEGachaRank2;
			case SEType.GachaRank3:
				return PreloadAssetCodes.SEGachaRank3;
			case SEType.GaugeDown:
				return PreloadAssetCodes.SEGaugeDown;
			case SEType.GaugeUp:
				return PreloadAssetCodes.SEGaugeUp;
			case SEType.GetCard:
				return PreloadAssetCodes.SEGetCard;
			case SEType.GetCard3:
				return PreloadAssetCodes.SEGetCard3;
			case SEType.GetCard5:
				return PreloadAssetCodes.SEGetCard5;
			case SEType.Grow:
				return PreloadAssetCodes.SEGrow;
			case SEType.Jewel:
				return PreloadAssetCodes.SEJewel;
			case SEType.LeagueDown:
				return PreloadAssetCodes.SELeagueDown;
			case SEType.LevelUpCard:
				return PreloadAssetCodes.SELevelUpCard;
			case SEType.LevelUpUser:
				return PreloadAssetCodes.SELevelUpUser;
			case SEType.LiveExtraGameCombo1:
				return PreloadAssetCodes.SELiveExtraGameCombo1;
			case SEType.LiveExtraGameCombo2:
				return PreloadAssetCodes.SELiveExtraGameCombo2;
			case SEType.LiveExtraGameCombo3:
				return PreloadAssetCodes.SELiveExtraGameCombo3;
			case SEType.LiveExtraGameCombo4:
				return PreloadAssetCodes.SELiveExtraGameCombo4;
			case SEType.LiveExtraGameCombo5:
				return PreloadAssetCodes.SELiveExtraGameCombo5;
			case SEType.LiveExtraGameMiss:
				return PreloadAssetCodes.SELiveExtraGameMiss;
			case SEType.OK:
				return PreloadAssetCodes.SEOK;
			case SEType.Open:
				return PreloadAssetCodes.SEOpen;
			case SEType.Pluck:
				return PreloadAssetCodes.SEPluck;
			case SEType.RingEcho:
				return PreloadAssetCodes.SERingEcho;
			case SEType.RoadFillShort:
				return PreloadAssetCodes.SERoadFillShort;
			case SEType.RoadFill:
				return PreloadAssetCodes.SERoadFill;
			case SEType.Shine:
				return PreloadAssetCodes.SEShine;
			case SEType.Skill:
				return PreloadAssetCodes.SESkill;
			case SEType.Skill2:
				return PreloadAssetCodes.SESkill2;
			case SEType.Slash:
				return PreloadAssetCodes.SESlash;
			case SEType.Slide:
				return PreloadAssetCodes.SESlide;
			case SEType.Slide2:
				return PreloadAssetCodes.SESlide2;
			case SEType.Slider:
				return PreloadAssetCodes.SESlider;
			case SEType.Spin:
				return PreloadAssetCodes.SESpin;
			case SEType.Tap:
				return PreloadAssetCodes.SETap;
			case SEType.Twinkle:
				return PreloadAssetCodes.SETwinkle;
            case SEType.CheerLoop:
                return PreloadAssetCodes.SECheerLoop;
			// An integer cast to SEType outside the defined members ends up here and gets the OK
			// effect's code.
			default:
				return PreloadAssetCodes.SEOK;
		}
	}
}
