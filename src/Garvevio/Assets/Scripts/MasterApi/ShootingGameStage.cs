/*
 * Stage entity that exposes icon, story icon, start texture, music, animation and sound asset
 * codes by fixed-key lookup in the inherited AssetCodeMap. Story icons come in plain, locked and
 * cleared variants for both the before-story and after-story slots. HasBeforeStory and
 * HasAfterStory treat a story id of 0 as no story. AfterInitialize adds the boss count and a list
 * of debris codes, from which DebrisAssetCode draws at random on each read.
 */
using System;
using System.Collections.Generic;
using GameKit;
using System.Collections;
using UnityEngine;

public class ShootingGameStage : ShootingGameStageBase
{
	/// <summary>
	/// This class is private, unlike the AssetCodeKey classes in ShootingGame and ShootingGameShip,
	/// so these key names are reachable only through the properties below.
	/// </summary>
	private class AssetCodeKey
	{
		public static readonly string Icon = "icon";
		public static readonly string IconLocked = "icon_locked";
		public static readonly string IconCleared = "icon_cleared";
		public static readonly string IconBeforeStory = "icon_before_story";
		public static readonly string IconBeforeStoryLocked = "icon_before_story_locked";
		public static readonly string IconBeforeStoryCleared = "icon_before_story_cleared";
		public static readonly string IconAfterStory = "icon_after_story";
		public static readonly string IconAfterStoryLocked = "icon_after_story_locked";
		public static readonly string IconAfterStoryCleared = "icon_after_story_cleared";
		public static readonly string Start = "start";
		public static readonly string Bgm = "bgm";
		public static readonly string Animation = "animation";
		public static readonly string SeClear = "se_clear";
		public static readonly string SeGameOver = "se_game_over";
		public static readonly string VoiceBossClear = "voice_boss_clear";
		public static readonly string VoiceBossGameOver = "voice_boss_game_over";
	};

	private class ValueKey
	{
		public static readonly string BossCount = "boss_count";
		public static readonly string DebrisAssetCodes = "debris_asset_codes";
	};

	/// <summary>
	/// Set only in AfterInitialize from "boss_count"; it stays at the int default of 0 before then.
	/// </summary>
	public int BossCount { get; private set; }

	public string IconAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Icon);
		}
	}

	public string IconLockedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconLocked);
		}
	}

	public string IconClearedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconCleared);
		}
	}

	public string IconBeforeStoryAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconBeforeStory);
		}
	}

	public string IconBeforeStoryLockedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconBeforeStoryLocked);
		}
	}

	public string IconBeforeStoryClearedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconBeforeStoryCleared);
		}
	}

	public string IconAfterStoryAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconAfterStory);
		}
	}

	public string IconAfterStoryLockedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconAfterStoryLocked);
		}
	}

	public string IconAfterStoryClearedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.IconAfterStoryCleared);
		}
	}

	public string StartTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Start);
		}
	}

	public string BgmAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Bgm);
		}
	}

	public string AnimationAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Animation);
		}
	}

	public string SeClearAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SeClear);
		}
	}

	public string SeGameOverAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SeGameOver);
		}
	}

	public string VoiceBossClearAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceBossClear);
		}
	}

	public string VoiceBossGameOverAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceBossGameOver);
		}
	}

	public bool HasBeforeStory
	{
		get
		{
			// Zero marks no story; any other id, negative ones included, counts as a story.
			return BeforeStoryId != 0;
		}
	}

	public bool HasAfterStory
	{
		get
		{
			return AfterStoryId != 0;
		}
	}

	/// <summary>
	/// Filled only by AfterInitialize and read only by DebrisAssetCode.
	/// </summary>
	private List<string> debrisAssetCodes;

	public string DebrisAssetCode
	{
		get
		{
			// May return a different debris code on each read, so repeated calls can vary the
			// debris shown.
			return ListUtil.Random(debrisAssetCodes);
		}
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		// Only these two fields are read here; every asset code is looked up from AssetCodeMap
		// when its property is read.
		BossCount = dictionary.Value<int>(ValueKey.BossCount);
		debrisAssetCodes = dictionary.List<string>(ValueKey.DebrisAssetCodes);
	}
}
