/*
 * Runs one stage of a shooting game. onWillAppear reads the stage and ship ids, sends a
 * stage-start request, builds the player state from the response, and prepares the game's audio
 * player. onAppear sets up the background and battlefield and shows a start view. Once a ship is
 * chosen, it builds the UI, launches the ship, and starts a parser that reports stage things and
 * is fed the background's timeline position. The stage ends by clearing all bosses, running out of
 * ships, or quitting from the control panel. Each path calls EndBattle and then EndGame, after
 * which callers read IsCleared, IsContinueSelected and ShootingGameUser.
 */
using GameKit;
using UnityEngine;
using Uween;

public class ShootingGameStageController : AppPrefabController
{
	#region IController

	public static string PrefabDirPath { get { return "Prefabs/ShootingGame"; } }
	public static string PrefabName { get { return "ShootingGameStageController"; } }

	/// <summary>
	/// True only after StageClear's finish request has returned, because only that callback assigns
	/// finishResponse.
	/// </summary>
	public bool IsCleared { get { return finishResponse != null; } }
	public bool IsRequiredPlayAfterStory { get { return finishResponse != null && finishResponse.ForcePlayAfterStory; } }
	public ShootingGameUser ShootingGameUser { get; private set; }
	/// <summary>
	/// Valid only after the start view's callback has assigned player.Ship; reading it earlier
	/// dereferences an unset ship.
	/// </summary>
	public int PlayerShipId { get { return player.Ship.Id; } }
	public bool IsContinueSelected { get; private set; }

	/// <summary>
	/// Invoked at the end of onAppear, right after the start view is presented, not after a ship
	/// has been chosen.
	/// </summary>
	public System.Action OnReadyToPlay { get; set; }
	public System.Action Completion { get; set; }

	/// <summary>
	/// Keys that the incoming ControllerParameter must carry for onWillAppear to read the stage and
	/// ship.
	/// </summary>
	public class ParameterKey
	{
		public static readonly string StageId = "StageId";
		public static readonly string PlayerShipId = "PlayerShipId";
	}

	public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
	{
		var stageId = controllerParameter.GetValue<int>(ParameterKey.StageId);
		this.paramPlayerShipId = controllerParameter.GetValue<int>(ParameterKey.PlayerShipId);

		var request = new ShootingGameStageStartRequest(stageId);

		CommunicateServerOnWillAppear(request, (_response) => {
			this.startResponse = _response as ShootingGameStageStartResponse;
			
			ShootingGameUser = this.startResponse.ShootingGameUser;

			// The takeoff count is passed for both of the first two constructor arguments.
			// Elsewhere player.ShipCount is decremented on each launch and player.MaxShipCount
			// caps ship pickups.
			player = new ShootingGamePlayer(startResponse.TakeoffAvailableCount, startResponse.TakeoffAvailableCount, startResponse.InitialScore);

			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.Initialize(startResponse.ShootingGame);
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		// Must run before the start view's callback, which relies on battleFieldView and
		// stageBackgroundView existing.
		SetUpStage();
		var startView = PresentModalView<ShootingGameStageStartView>(ShootingGameStageStartView.Prefab);
		startView.Initialize(startResponse.ShootingGameStage, startResponse.ShootingGameShipMap, this.paramPlayerShipId, startResponse.AnimationAssetCode, startResponse.AssetDictionary, (_playerShip) => {

			player.Ship = _playerShip;

			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayOKSE();
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayVoice(player.Ship.VoiceStartAssetCode);
			startView.Close();

			// SetUpUI has to come before the launch, because the take-off tween's completion
			// assigns the ship to shipOperationView.
			SetUpUI();
			TakeOffPlayerShip(null);

			stageThingParser = GameObjectUtil.CreateGameObject<ShootingGameStageThingParser>(this.gameObject);
			// Each thing reported by the parser adds its Point to the score. Bosses also raise
			// killedBossCount. For example, with BossCount 2, the second boss reported triggers
			// StageClear.
			stageThingParser.Initialize(player, startResponse.ShootingGameStage.ShootingGameStageThings, startResponse.ShootingGameShipMap, startResponse.ShootingGameWeaponMap, startResponse.ShootingGameItemMap, battleFieldView, (_thing) => {
				player.Score += _thing.Point;
				if (_thing.IsBoss) {
					killedBossCount++;
					if (killedBossCount >= startResponse.ShootingGameStage.BossCount) {
						StageClear();
					}
				}
			});

			// Background scrolling feeds its timeline position into the parser, so the parser only
			// advances while the background moves.
			stageBackgroundView.OnChangeTimelinePosition += stageThingParser.TakeTimelinePosition;
			stageBackgroundView.MoveForward();
		});

		if (OnReadyToPlay != null) {
			OnReadyToPlay();
		}
	}

	public override void OnDisappear()
	{
		// Resets the time scale in case the controller is left while paused at 0.
		Time.timeScale = 1f;
	}

	public override void PlayBGM()
	{
		// A stage with its own non-empty BGM code plays that track; otherwise the controller's
		// default BGM is used.
		if (string.IsNullOrEmpty(startResponse.ShootingGameStage.BgmAssetCode)) {
			base.PlayBGM();
		} else {
			CommonAudioPlayer.PlayBGM(startResponse.ShootingGameStage.BgmAssetCode, 1f, true);
		}
	}

	private void SetUpStage()
	{
		stageBackgroundView = this.AddView<ShootingGameStageBackgroundView>(ShootingGameStageBackgroundView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL5);
		stageBackgroundView.Initialize(startResponse.ShootingGameStage, startResponse.AssetDictionary);

		battleFieldView = this.AddView<ShootingGameStageBattleFieldView>(ShootingGameStageBattleFieldView.Prefab, LayerDefine.LayerDepth.GameLayerL1);
		battleFieldView.Initialize(startResponse.AssetDictionary, startResponse.ShootingGameStage.AnimationAssetCode);
	}

	private void SetUpUI()
	{
		playerStatusView = this.AddView<ShootingGamePlayerStatusView>(ShootingGamePlayerStatusView.Prefab, LayerDefine.LayerDepth.UILayerL1);
		playerStatusView.Initialize(player.Ship, startResponse.AssetDictionary);
		player.OnChangedValue = (_player) => {
			playerStatusView.UpdateView(_player);
		};
		playerStatusView.UpdateView(player);

		shipOperationView = this.AddView<ShootingGameShipOperationView>(ShootingGameShipOperationView.Prefab, LayerDefine.LayerDepth.UILayerL1);
		shipOperationView.Initialize();

		var controlPanelView = AddView<ShootingGameControlPanelView>(ShootingGameControlPanelView.Prefab, LayerDefine.LayerDepth.UILayerL1);
		// The three callbacks are pause, resume and quit. Pause stops the background and freezes
		// time. Quit restores timeScale to 1 before ending so later animations and views are not
		// frozen.
		controlPanelView.Initialize(() => {
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayTapSE();
			stageBackgroundView.Pause();
			Time.timeScale = 0f;
		}, () => {
			Time.timeScale = 1f;
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayOKSE();
			stageBackgroundView.MoveForward();
		}, () => {
			Time.timeScale = 1f;
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayCancelSE();
			EndBattle();
			EndGame();
		});
	}

	/// <summary>
	/// Launches a new player ship. It spends one ship and resets the weapon level to 0, so every
	/// new ship starts with its level-0 weapon. The ship is invincible for InvincibleTime and then
	/// runs the optional callback. It slides in over one second from one ship width left of the
	/// field's left edge to one width right of it, and only then gains controls and auto-shot.
	/// </summary>
	private ShootingGameShipObject TakeOffPlayerShip(System.Action onEndedTakeOffInvincibleTime)
	{
		player.ShipCount--;
		player.WeaponLevel = 0;

		var shipObjectSettings = new ShootingGameShipObject.Settings();
		shipObjectSettings.ShootingGameShip = player.Ship;
		shipObjectSettings.TeamType = ShootingGameTeamType.Player;

		playerShipObject = battleFieldView.TakeOffShipObject(shipObjectSettings);
		playerShipObject.IsInBattle = true;


		// The background is paused on every loss. With ships remaining, a new ship is launched and
		// the background resumes only when that ship's invincibility ends. For example, ShipCount
		// 1 allows one more launch (leaving 0), and the next loss ends in GameOver.
		playerShipObject.OnPunishment = () => {
			
			battleFieldView.PlayBomAnimation(playerShipObject.transform.localPosition, player.Ship.PunishBomScale);
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlaySe(player.Ship.SePunishAssetCode);
			GameObject.Destroy(playerShipObject.gameObject);
			
			stageBackgroundView.Pause();

			if (player.ShipCount > 0) {
				SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayVoice(player.Ship.VoicePunishAssetCode);
				TakeOffPlayerShip(() => {
					stageBackgroundView.MoveForward();
				});
			} else {
				GameOver();
			}
		};

		playerShipObject.OnReceiveItem = (_shootingGameItem) => {
			switch (_shootingGameItem.TypeValue) {
				case ShootingGameItem.Type.Score:
					player.Score += _shootingGameItem.Amount;
					break;
				case ShootingGameItem.Type.WeaponLevel:
					var weaponLevel = player.WeaponLevel + _shootingGameItem.Amount;
					// The new level is clamped to the ship's maximum and applied only if it is
					// strictly higher. For example, level 2 with amount 3 and max 4 becomes 4,
					// while a ship already at 4 is unchanged.
					if (weaponLevel > player.Ship.MaxWeaponLevel) {
						weaponLevel = player.Ship.MaxWeaponLevel;
					}
					if (player.WeaponLevel < weaponLevel) {
						player.WeaponLevel = weaponLevel;
						var upgradedWeapon = startResponse.ShootingGameWeaponMap[player.Ship.WeaponIdByWeaponLevel(player.WeaponLevel)];
						var upgradedWeaponObject = battleFieldView.TakeWeaponObject(upgradedWeapon);
						playerShipObject.EquipWeaponObject(upgradedWeaponObject);
						playerShipObject.SetAutoShot(true);
					}
					break;
				case ShootingGameItem.Type.ShipCount:
					// Ships beyond the cap turn into score. For example, max 5, count 4 and amount
					// 3 give 7. The 2 extra ships add 2 × ScorePerShipCount, and the count is set
					// to 5.
					var shipCount = player.ShipCount + _shootingGameItem.Amount;
					if (shipCount > player.MaxShipCount) {
						var diffCount = shipCount - player.MaxShipCount;
						player.Score += diffCount * startResponse.ScorePerShipCount;
						shipCount = player.MaxShipCount;
					}
					player.ShipCount = shipCount;
					break;
				case ShootingGameItem.Type.Invincible:
					// The item's Amount is used as the invincibility duration, timed by a chain
					// attached to the ship's own gameObject.
					playerShipObject.SetInvincible(true);
					var invincibleActionChain = ActionChainManager.Create(playerShipObject.gameObject);
					invincibleActionChain.Wait(_shootingGameItem.Amount);
					invincibleActionChain.Add(() => {
						playerShipObject.SetInvincible(false);
					});
					invincibleActionChain.Execute();
					break;
			}

			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlaySe(_shootingGameItem.SeReceivedAssetCode);

			// A voice plays only when the item names a key, resolved through the current ship's
			// asset code map.
			if (!string.IsNullOrEmpty(_shootingGameItem.ReceiveVoiceAssetCodeKey)) {
				SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayVoice(player.Ship.AssetCodeMap.AssetCode(_shootingGameItem.ReceiveVoiceAssetCodeKey));
			}
		};
	
		var shootingGameWeapon = startResponse.ShootingGameWeaponMap[player.Ship.WeaponIdByWeaponLevel(player.WeaponLevel)];
		var shootingGameWeaponObject = battleFieldView.TakeWeaponObject(shootingGameWeapon);
		playerShipObject.EquipWeaponObject(shootingGameWeaponObject);

		playerShipObject.SetInvincible(true);
		var actionChain = ActionChainManager.Create(playerShipObject.gameObject);
		actionChain.Wait(startResponse.InvincibleTime);
		actionChain.Add(() => {
			playerShipObject.SetInvincible(false);
			if (onEndedTakeOffInvincibleTime != null) {
				onEndedTakeOffInvincibleTime();
			}
		});
		actionChain.Execute();

		// The start and end x positions are one ship width either side of the battlefield layer's
		// left edge.
		float fromFx = LayerUtil.EdgeLeftX(battleFieldView.Layer) - playerShipObject.Size.x;
		float toFx = LayerUtil.EdgeLeftX(battleFieldView.Layer) + playerShipObject.Size.x;
		TweenX.Add(playerShipObject.gameObject, 1f, toFx).From(fromFx).Then(()=>{
			shipOperationView.Ship = playerShipObject;
			playerShipObject.SetAutoShot(true);
		});

		return playerShipObject;
	}

	/// <summary>
	/// Stops the battle and BGM, then offers continue or give up. Only the continue choice sets
	/// IsContinueSelected; both end the game.
	/// </summary>
	void GameOver()
	{
		EndBattle();

		CommonAudioPlayer.StopBGM();

		var gameOverView = PresentModalView<ShootingGameGameOverView>(ShootingGameGameOverView.Prefab, false, true);
		gameOverView.Initialize(startResponse.ShootingGameStage, player.Ship, () => {
			IsContinueSelected = true;
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayOKSE();
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayVoice(player.Ship.VoiceContinueAssetCode);
			EndGame();
		}, () => {
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayCancelSE();
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayVoice(player.Ship.VoiceGiveUpAssetCode);
			EndGame();
		});
	}

	void StageClear()
	{
		EndBattle();

		// Every remaining ship is worth ScorePerShipCount. For example, 2 ships at 1000 add 2000
		// before the score is sent to the server.
		var bonusScore = player.ShipCount * startResponse.ScorePerShipCount;
		player.Score += bonusScore;

		var request = new ShootingGameStageFinishRequest(startResponse.ShootingGameStage.Id, player.Score);

		CommunicateServer(request, (_response) => {
			finishResponse = _response as ShootingGameStageFinishResponse;

			var clearView = PresentModalView<ShootingGameStageClearView>(ShootingGameStageClearView.Prefab, false, true);
			clearView.Initialize(startResponse.ShootingGameStage, player.Ship, player.Score, finishResponse.BreakHighScore, finishResponse.AnimationAssetCode, finishResponse.AssetDictionary, () => {

				// ShootingGameUser is replaced with the finish response's copy only when the
				// player confirms the clear view.
				ShootingGameUser = finishResponse.ShootingGameUser;
				SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayOKSE();
				EndGame();
			});
		}, true);
	}

	/// <summary>
	/// Each step is null-guarded because these fields stay unset until their own setup step has
	/// run.
	/// </summary>
	private void EndBattle()
	{
		if (playerShipObject != null) {
			playerShipObject.IsInBattle = false;
			playerShipObject.SetAutoShot(false);
		}

		if (shipOperationView != null) {
			shipOperationView.Close();
		}

		if (stageThingParser != null) {
			stageThingParser.EndBattle();
		}
	}

	private void EndGame()
	{
		// Completion is optional; without it, ending the game has no effect beyond the views
		// already shown.
		if (Completion != null) {
			Completion();
		}
	}
	#endregion

	#region paramater

	/// <summary>
	/// Set in onWillAppear and read by nearly every later step, so none of them may run before the
	/// start response arrives.
	/// </summary>
	ShootingGameStageStartResponse startResponse;

	ShootingGameStageFinishResponse finishResponse;

	ShootingGameStageBackgroundView stageBackgroundView;
	ShootingGameStageBattleFieldView battleFieldView;

	ShootingGameStageThingParser stageThingParser;

	int paramPlayerShipId;

	ShootingGamePlayer player;
	ShootingGameShipObject playerShipObject;

	ShootingGamePlayerStatusView playerStatusView;
	ShootingGameShipOperationView shipOperationView;

	/// <summary>
	/// Counts bosses reported by the parser and is compared against the stage's BossCount to decide
	/// on StageClear.
	/// </summary>
	int killedBossCount;

	#endregion


}
