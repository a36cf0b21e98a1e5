/*
 * Plays the shooting game's sound effects and voices through the shared AudioPlayService, using
 * asset codes taken from the ShootingGame, a weapon or a ship. Initialize must store the game
 * before the tap, OK and cancel effects can play. Shot and reaction voices are skipped while
 * anything else is on the voice layer, and are otherwise played only by chance. The overloads that
 * take a completion use an ActionChainManager to wait for the clip's length, and a play list runs
 * its entries one after another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class ShootingGameAudioPlayer : SingletonGameObject<ShootingGameAudioPlayer> {

    // === Fields ===

    private ShootingGame shootingGame;

    // === Methods ===

	public List<PlayInfo> CreatePlayList() {
		// Returns a new, empty list each time. Callers fill it with PlayInfo entries and pass it
		// to Play(List, Action).
		List<PlayInfo> playList = new List<PlayInfo>();

		return playList;
	}

	public void Initialize(ShootingGame shootingGame) {
		this.shootingGame = shootingGame;
	}

	/// <summary>
	/// Does nothing until Initialize has stored a game, so calls made before that are silently
	/// dropped.
	/// </summary>
	public void PlayTapSE() {
        if (shootingGame != null) {
	       	PlaySe(shootingGame.SeTapAssetCode);
        }
	}

	public void PlayOKSE() {
        if (shootingGame != null) {
		    PlaySe(shootingGame.SeOKAssetCode);
        }
	}

	public void PlayCancelSE() {
        if (shootingGame != null) {
		    PlaySe(shootingGame.SeCancelAssetCode);
        }
	}

	/// <summary>
	/// The shot effect is skipped while the same clip is still sounding. This keeps rapid fire from
	/// stacking copies of one sound.
	/// </summary>
	public void PlayShotSE(ShootingGameWeapon weapon) {
        // 最高速間隔より短い場合は鳴らさない.
		if (Service<AudioPlayService>.SharedInstance.IsPlaying(weapon.SeShotAssetCode, false)) {
			return;
		}

		PlaySe(weapon.SeShotAssetCode);
	}

	public void PlayShotVoice(ShootingGameShip ship, ShootingGameWeapon weapon) {
		if (ship == null) return;
		if (weapon == null) return;

		// Only one voice plays at a time: any voice already on that layer suppresses this one.
		if (Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice)) {
			return;
		}

		float freqToShotVoiceSec = 5.0f;
		// The chance scales with fire rate. An interval of 0.5 seconds gives 5 / 0.5 = 10, so the
		// voice plays one shot in ten, which works out to about once every five seconds of
		// continuous fire.
		PlayAtRandom(ship.VoiceShotAssetCode, AudioPlayService.AudioLayerType.Voice, (int)(freqToShotVoiceSec / weapon.Interval));
	}

	public void PlayCrushVoice(ShootingGameShip ship) {
		if (ship == null) return;

		if (Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice)) {
			return;
		}

		int denominator = 3;
		PlayAtRandom(ship.VoiceCrushAssetCode, AudioPlayService.AudioLayerType.Voice, denominator);
	}

	public void PlayDamageVoice(ShootingGameShip ship) {
		if (ship == null) return;

		if (Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice)) {
			return;
		}

		int denominator = 3;
		PlayAtRandom(ship.VoiceDamageAssetCode, AudioPlayService.AudioLayerType.Voice, denominator);
	}

	public void PlaySe(string assetCode) {
		Play(assetCode, AudioPlayService.AudioLayerType.SE);
	}

	public void PlayVoice(string assetCode) {
		Play(assetCode, AudioPlayService.AudioLayerType.Voice);
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound. A denominator of 3 yields 0, 1 or
	/// 2, so the clip plays one time in three.
	/// </summary>
	public void PlayAtRandom(string assetCode, AudioPlayService.AudioLayerType audioLayerType, int denominator) {
		if (UnityEngine.Random.Range(0, denominator) <= 0) {		
			Play(assetCode, audioLayerType);
		}	
	}

	public void Play(string assetCode, AudioPlayService.AudioLayerType audioLayerType) {
		// A null or empty code means the entity has no sound assigned; nothing is played.
		if (string.IsNullOrEmpty(assetCode)) {
			return;
		}

		// Plays once, without looping, at volume 1.0, tagged with this class's name as the owner.
		Service<AudioPlayService>.SharedInstance.PlayOnce(typeof(ShootingGameAudioPlayer).Name, assetCode, audioLayerType, false, 1.0f, 0.0f);
	}

	/// <summary>
	/// The completion is timed from the clip's length in the AudioAssetStore, not from playback
	/// actually ending. If the code is empty, the completion runs at once and synchronously.
	/// </summary>
	public void Play(string assetCode, AudioPlayService.AudioLayerType audioLayerType, Action completion) {
		if (string.IsNullOrEmpty(assetCode)) {
			if (completion != null) {
				completion();
			}
			
			return;
		}

		ActionChainManager actionChainManager = ActionChainManager.Create(this.gameObject);
		actionChainManager.Add(delegate() {
			Play(assetCode, audioLayerType);
		});
		// If Length finds no clip, this waits 0 seconds, so the completion follows almost
		// immediately.
		actionChainManager.Wait(Length(assetCode));
		actionChainManager.Add(delegate() {
			// 完了の時点では再生停止とは限らないので, 再生停止したことは保証されない点に注意.
			if (completion != null) {
				completion();
			}
		});
		actionChainManager.Execute();
	}

	/// <summary>
	/// Each entry waits for the previous entry's completion, so the clips play in sequence. The
	/// final completion runs after the last entry's wait.
	/// </summary>
	public void Play(List<PlayInfo> playList, Action completion) {
		ActionChainManager actionChainManager = ActionChainManager.Create(this.gameObject);
		foreach (PlayInfo playInfobj in playList) {
			// Copies the loop variable so each delegate captures its own entry rather than a
			// shared one.
			PlayInfo playInfo = playInfobj;
			actionChainManager.Add(delegate(Action _completion) {
				Play(playInfo.AssetCode, playInfo.AudioLayerType, _completion);
			});
		}
		actionChainManager.Add(delegate () {
			if (completion != null) {
				completion();
			}
		});
		actionChainManager.Execute();
	}

	/// <summary>
	/// Returns 0 when the asset or its AudioClip cannot be found, which makes timed waits end right
	/// away.
	/// </summary>
	public float Length(string assetCode) {
		Asset asset = SingletonInstance<AudioAssetStore>.SharedInstance.Get(assetCode);
		if (asset != null) {
			AudioClip audioClip = asset.GetMainAsset<AudioClip>();
			if (audioClip != null) {
				return audioClip.length;
			}
		}

		return 0;
	}

	// === Classes ===

	public class PlayInfo {

		// === Constructors ===

		public PlayInfo(string assetCode, AudioPlayService.AudioLayerType audioLayerType) {
			AssetCode = assetCode;
			AudioLayerType = audioLayerType;
		}

		// === Properties ===

		public string AssetCode {
			get;
			set;
		}

		public AudioPlayService.AudioLayerType AudioLayerType {
			get;
			set;
		}
	}
}
