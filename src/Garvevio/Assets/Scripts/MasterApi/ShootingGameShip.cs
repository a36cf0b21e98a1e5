/*
 * Ship entity that serves fixed asset codes for icons, body texture, sounds and voices by key
 * lookup in the inherited AssetCodeMap. It also serves random picks from six voice lists.
 * AfterInitialize loads those lists from the dictionary after base initialization, so the
 * random-voice properties work only after that. Weapon levels index WeaponIds directly: level 0 is
 * the first weapon id, and MaxWeaponLevel is the last index.
 */
using System;
using System.Collections.Generic;
using GameKit;
using System.Collections;
using UnityEngine;

public class ShootingGameShip : ShootingGameShipBase
{
	public class AssetCodeKey
	{
		public static readonly string PilotIcon = "pilot_icon";
		public static readonly string Icon = "icon";
		public static readonly string Body = "body";
		public static readonly string SePunish = "se_punish";
		public static readonly string VoiceStart = "voice_start";
		public static readonly string VoiceClear = "voice_clear";
		public static readonly string VoiceBreakHighScore = "voice_break_high_score";
		public static readonly string VoiceGameOver = "voice_game_over";
		public static readonly string VoiceContinue = "voice_continue";
		public static readonly string VoiceGiveUp = "voice_give_up";
	};

	/// <summary>
	/// Keys for the list-valued voice fields; unlike the AssetCodeKey entries, each of these names
	/// a whole list of codes rather than a single code.
	/// </summary>
	private class ValueKey
	{
		public static readonly string ShotVoiceAssetCodes = "shot_voice_asset_codes";
		public static readonly string DamageVoiceAssetCodes = "damage_voice_asset_codes";
		public static readonly string PunishVoiceAssetCodes = "punish_voice_asset_codes";
		public static readonly string CrushVoiceAssetCodes = "crush_voice_asset_codes";
		public static readonly string MoveGoodVoiceAssetCodes = "move_good_voice_asset_codes";
		public static readonly string MoveBadVoiceAssetCodes = "move_bad_voice_asset_codes";
	};

	/// <summary>
	/// Each list holds alternative voice codes, and the matching Voice...AssetCode property picks
	/// one of them at random on every read.
	/// </summary>
	private List<string> shotVoiceAssetCodes;
	private List<string> damageVoiceAssetCodes;
	private List<string> punishVoiceAssetCodes;
	private List<string> crushVoiceAssetCodes;
	private List<string> moveGoodVoiceAssetCodes;
	private List<string> moveBadVoiceAssetCodes;

	/// <summary>
	/// Reinterprets DirectionTypeId with the enum declared on ShootingGame, where 1 is Right and 2
	/// is Left.
	/// </summary>
	public ShootingGame.DirectionType DirectionType
	{
		get
		{
			return (ShootingGame.DirectionType)DirectionTypeId;
		}
	}

	public string PilotIconTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.PilotIcon);
		}
	}

	public string IconTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Icon);
		}
	}

	public string BodyTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Body);
		}
	}

	public string SePunishAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SePunish);
		}
	}

	public string VoiceStartAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceStart);
		}
	}

	public string VoiceClearAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceClear);
		}
	}

	public string VoiceBreakHighScoreAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceBreakHighScore);
		}
	}

	public string VoiceGameOverAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceGameOver);
		}
	}

	public string VoiceContinueAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceContinue);
		}
	}

	public string VoiceGiveUpAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.VoiceGiveUp);
		}
	}

	public int MaxWeaponLevel
	{
		get
		{
			// Levels count from 0, so three weapon ids give a maximum level of 2, and an empty
			// list gives -1.
			return WeaponIds.Count - 1;
		}
	}

	public int WeaponIdByWeaponLevel(int weaponLevel)
	{
		// Returns 0 without indexing whenever ListUtil.IsIndexInside rejects the level, so a
		// returned 0 can mean the level was rejected.
		return ListUtil.IsIndexInside(WeaponIds, weaponLevel) ?
			WeaponIds[weaponLevel] : 0;
	}

	public string VoiceShotAssetCode
	{
		get
		{
			// Each read may return a different code, so read once and keep the value when the same
			// voice is needed twice.
			return ListUtil.Random(shotVoiceAssetCodes);
		}
	}

	public string VoiceDamageAssetCode
	{
		get
		{
			return ListUtil.Random(damageVoiceAssetCodes);
		}
	}

	public string VoicePunishAssetCode
	{
		get
		{
			return ListUtil.Random(punishVoiceAssetCodes);
		}
	}

	public string VoiceCrushAssetCode
	{
		get
		{
			return ListUtil.Random(crushVoiceAssetCodes);
		}
	}

	public string VoiceMoveGoodAssetCode
	{
		get
		{
			return ListUtil.Random(moveGoodVoiceAssetCodes);
		}
	}

	public string VoiceMoveBadAssetCode
	{
		get
		{
			return ListUtil.Random(moveBadVoiceAssetCodes);
		}
	}

	/// <summary>
	/// Each list is replaced from its key. The single-code voices stay in AssetCodeMap and need no
	/// loading here.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		shotVoiceAssetCodes = dictionary.List<string>(ValueKey.ShotVoiceAssetCodes);
		damageVoiceAssetCodes = dictionary.List<string>(ValueKey.DamageVoiceAssetCodes);
		punishVoiceAssetCodes = dictionary.List<string>(ValueKey.PunishVoiceAssetCodes);
		crushVoiceAssetCodes = dictionary.List<string>(ValueKey.CrushVoiceAssetCodes);
		moveGoodVoiceAssetCodes = dictionary.List<string>(ValueKey.MoveGoodVoiceAssetCodes);
		moveBadVoiceAssetCodes = dictionary.List<string>(ValueKey.MoveBadVoiceAssetCodes);
	}
}
