/*
 * Spawns a shooting-game stage's scripted content as the battle timeline advances. Each stage
 * thing launches at most once, once the timeline reaches its position. A launch can spawn an enemy
 * ship with its weapon, start BGM or play a player voice. Enemy ships go to the battlefield view
 * and follow a chain of movement animations whose callbacks bind the ship's position and make it
 * shoot. Damage and punishment callbacks play voices, explosions and item drops, destroy the ship
 * and report the thing through onAchievedThing. Initialize must run before TakeTimelinePosition,
 * because it creates the lists that method relies on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ShootingGameStageThingParser : MonoBehaviour {

  /// <summary>
  /// The player-voice key that PlayPlayerVoice handles itself, choosing a voice from the player's
  /// ship count instead of looking it up in the asset code map.
  /// </summary>
  public class PlayerVoiceKey {
    public static readonly string Move = "move";
  }

  ShootingGamePlayer player;
  List<ShootingGameStageThing> stageThings;
  Dictionary<int, ShootingGameShip> shipMap;
  Dictionary<int, ShootingGameWeapon> weaponMap;
  Dictionary<int, ShootingGameItem> itemMap;
  ShootingGameStageBattleFieldView battleFieldView;
  System.Action<ShootingGameStageThing> onAchievedThing;
  /// <summary>
  /// Ids of stage things already launched; these things are skipped on every later timeline update.
  /// </summary>
  List<int> processedStageThingIds;
  /// <summary>
  /// Enemy ships still alive, kept so EndBattle can take them out of battle; entries are removed
  /// when a ship is destroyed.
  /// </summary>
  List<ShootingGameShipObject> enemyShipObjects;

  public void Initialize(
    ShootingGamePlayer player,
    List<ShootingGameStageThing> stageThings,
    Dictionary<int, ShootingGameShip> shipMap,
    Dictionary<int, ShootingGameWeapon> weaponMap,
    Dictionary<int, ShootingGameItem> itemMap,
    ShootingGameStageBattleFieldView battleFieldView,
    System.Action<ShootingGameStageThing> onAchievedThing
  ) {
    this.player = player;
    this.stageThings = stageThings;
    this.shipMap = shipMap;
    this.weaponMap = weaponMap;
    this.itemMap = itemMap;
    this.battleFieldView = battleFieldView;
    this.onAchievedThing = onAchievedThing;

    this.processedStageThingIds = new List<int>();
    this.enemyShipObjects = new List<ShootingGameShipObject>();
  }

  /// <summary>
  /// Called with the current timeline position and scans every stage thing each time. For example,
  /// at position 12 a thing at 10 launches, a thing at 15 waits for a later call, and an
  /// already-launched thing is skipped.
  /// </summary>
  public void TakeTimelinePosition(float timelinePosition) {
    foreach (ShootingGameStageThing stageThing in this.stageThings) {
      if (processedStageThingIds.Contains(stageThing.Id)) {
        continue;
      }
      if (timelinePosition < stageThing.TimelinePosition) {
        continue;
      }
      // The id is recorded before any spawning, so the thing counts as launched even when it has
      // no ship entry.
      this.processedStageThingIds.Add(stageThing.Id);

      // Enemy Ship
      ShootingGameShip ship;
      // A thing whose ShipId is not in shipMap spawns no ship, but its BGM and voice steps below
      // still run.
      if (this.shipMap.TryGetValue(stageThing.ShipId, out ship)) {
        var enemyShipSettings = new ShootingGameShipObject.Settings {
          ShootingGameShip = ship,
          TeamType = ShootingGameTeamType.Enemy
        };
        var enemyShipObject = this.battleFieldView.TakeOffShipObject(enemyShipSettings);
        enemyShipObjects.Add(enemyShipObject);
        enemyShipObject.IsInBattle = true;
        // Both callbacks capture this thing and ship, so damage and punishment handling knows
        // whether the ship is a boss and which item it drops.
        enemyShipObject.OnReceiveDamage = () => {
          EnemyShipReceiveDamage(stageThing, enemyShipObject);
        };
        enemyShipObject.OnPunishment = () => {
          EnemyShipPunishment(stageThing, enemyShipObject);
        };

        // The ship starts one ship width beyond the layer's right edge. Its movement animation
        // then takes over its position through the StartMovement binding.
        float offsetX = LayerUtil.EdgeRightX(this.battleFieldView.Layer) + enemyShipObject.Size.x;
        PositionUtil.LocalPositionAtX(enemyShipObject.gameObject, offsetX);

        // Enemy Weapon
        var weapon = this.weaponMap[stageThing.WeaponId];
        // The weapon is looked up with the indexer, so a ship's WeaponId must exist in weaponMap.
        var enemyWeaponObject = this.battleFieldView.TakeWeaponObject(weapon);
        enemyShipObject.EquipWeaponObject(enemyWeaponObject);

        // 無敵設定
        if (stageThing.InvincibleTime != 0) {
          // The ship stays invincible for InvincibleTime. The chain then plays a boss's start
          // voice and removes the invincibility. A value of zero skips all of this, including the
          // boss start voice.
          enemyShipObject.SetInvincible(true);
          var cm = ActionChainManager.Create(enemyShipObject.gameObject);
          cm.Wait(stageThing.InvincibleTime);
          cm.Add(() => {
            if (stageThing.IsBoss) {
              ShootingGameAudioPlayer.SharedInstance.PlayVoice(
                ship.VoiceStartAssetCode
              );
            }
            enemyShipObject.SetInvincible(false);
          });
          cm.Execute();
        }

        // Movement
        PlayEnemyShipMovement(stageThing, enemyShipObject, movementIndex: 0);
      }

      // BGM
      if (!string.IsNullOrEmpty(stageThing.Bgm)) {
        // Runs whether or not a ship spawned, so a thing can carry only BGM or a voice.
        CommonAudioPlayer.PlayBGM(stageThing.Bgm);
      }

      // Player Voice
      if (!string.IsNullOrEmpty(stageThing.PlayerVoice)) {
        PlayPlayerVoice(stageThing.PlayerVoice);
      }
    }
  }

  /// <summary>
  /// Takes every enemy ship still tracked out of battle. Null entries are skipped because ships may
  /// already be destroyed.
  /// </summary>
  public void EndBattle() {
    foreach (var shipObject in this.enemyShipObjects) {
      if (shipObject != null) {
        shipObject.IsInBattle = false;
      }
    }
  }

  // ========================================
  // Private Methods
  // ========================================

  void EnemyShipReceiveDamage(
    ShootingGameStageThing stageThing,
    ShootingGameShipObject shipObject
  ) {
    // Only bosses react to damage, with a voice.
    if (stageThing.IsBoss) {
      // The half-life voice plays only on an exact match. For example, with Life 10 it plays when
      // CurrentLife equals 5, and any other hit plays the damage voice instead.
      if (shipObject.CurrentLife == shipObject.ShootingGameShip.Life / 2) {
        ShootingGameAudioPlayer.SharedInstance.PlayVoice(
          shipObject.ShootingGameShip.VoiceMoveBadAssetCode
        );
      } else {
        ShootingGameAudioPlayer.SharedInstance.PlayDamageVoice(
          shipObject.ShootingGameShip
        );
      }
    }
  }

  /// <summary>
  /// Runs when a ship is punished. A boss gets a chain of explosions and a punish voice, and other
  /// ships get one explosion and a crush voice. Both play the punish sound, then drop any item and
  /// destroy the ship.
  /// </summary>
  void EnemyShipPunishment(
    ShootingGameStageThing stageThing,
    ShootingGameShipObject shipObject
  ) {
    if (stageThing.IsBoss) {
      PlayBossBomAnimation(shipObject);
      ShootingGameAudioPlayer.SharedInstance.PlayVoice(
        shipObject.ShootingGameShip.VoicePunishAssetCode
      );
    } else {
      this.battleFieldView.PlayBomAnimation(
        shipObject.transform.localPosition,
        shipObject.ShootingGameShip.PunishBomScale
      );
      // The crush voice for ordinary enemies plays only when a player is set.
      if (player != null) {
        ShootingGameAudioPlayer.SharedInstance.PlayCrushVoice(
          shipObject.ShootingGameShip
        );
      }
    }
    ShootingGameAudioPlayer.SharedInstance.PlaySe(
      shipObject.ShootingGameShip.SePunishAssetCode
    );

    // The ship may already be destroyed by its movement chain ending. In that case the item drop
    // and the onAchievedThing report do not happen.
    if (shipObject != null && shipObject.gameObject != null) {
      int dropItemId = stageThing.DropItemId;
      // A DropItemId of zero means no drop. Any other id must exist in itemMap, because the
      // indexer is used.
      if (dropItemId != 0) {
        var item = itemMap[dropItemId];
        var itemObject = battleFieldView.DropItemObject(item);
        itemObject.transform.localPosition = shipObject.transform.localPosition;
      }

      // Destroy leaves the list entry in place, so the ship is also taken out of enemyShipObjects
      // to keep EndBattle from touching it.
      GameObject.Destroy(shipObject.gameObject);

      // del
      if (this.enemyShipObjects.Contains(shipObject)) {
        this.enemyShipObjects.Remove(shipObject);
      }

      if (onAchievedThing != null) {
        onAchievedThing(stageThing);
      }
    }
  }

  /// <summary>
  /// Plays a player voice for a stage thing: the move key picks between two voices, and any other
  /// key is resolved through the ship's asset code map.
  /// </summary>
  void PlayPlayerVoice(string voice) {
    if (voice == PlayerVoiceKey.Move) {
      // For example, with MaxShipCount 6, three or more ships play the good move voice and fewer
      // play the bad one.
      if (this.player.ShipCount >= this.player.MaxShipCount / 2) {
        ShootingGameAudioPlayer.SharedInstance.PlayVoice(
          player.Ship.VoiceMoveGoodAssetCode
        );
      } else {
        ShootingGameAudioPlayer.SharedInstance.PlayVoice(
          player.Ship.VoiceMoveBadAssetCode
        );
      }
    } else {
      ShootingGameAudioPlayer.SharedInstance.PlayVoice(
        this.player.Ship.AssetCodeMap.AssetCode(voice)
      );
    }
  }

  /// <summary>
  /// Queues PunishBomCount explosions 0.25 apart around the ship's last position. The chain runs on
  /// this parser's object, so it keeps going after the ship is destroyed.
  /// </summary>
  void PlayBossBomAnimation(ShootingGameShipObject shipObject) {
    var cm = ActionChainManager.Create(this.gameObject);
    var shipPosition = shipObject.transform.localPosition;
    var shipSize = shipObject.GetComponent<UIWidget>().localSize;

    // At least one explosion plays, even when PunishBomCount is zero or negative.
    int bomCount = Mathf.Max(shipObject.ShootingGameShip.PunishBomCount, 1);
    for (int i = 0; i < bomCount; i++) {
      cm.Add(() => {
        var position = shipPosition;
        // Each explosion's x offset is drawn from minus half the ship's width up to its full
        // width, and y likewise from its height. For example, a width of 100 gives x offsets from
        // -50 to 100.
        position.x += UnityEngine.Random.Range(-shipSize.x / 2f, shipSize.x);
        position.y += UnityEngine.Random.Range(-shipSize.y / 2f, shipSize.y);
        this.battleFieldView.PlayBomAnimation(
          position,
          shipObject.ShootingGameShip.PunishBomScale
        );
      });
      cm.Wait(0.25f);
    }
    cm.Execute();
  }

  /// <summary>
  /// Plays movement number movementIndex for a ship. Each one-shot movement calls this again with
  /// the next index when it finishes. The chain ends at MaxMovementIndex, either by looping or by
  /// destroying the ship.
  /// </summary>
  void PlayEnemyShipMovement(
    ShootingGameStageThing stageThing,
    ShootingGameShipObject enemyShipObject,
    int movementIndex
  ) {
    // Stops the chain once the ship has been destroyed, for example by punishment.
    if (enemyShipObject == null || enemyShipObject.gameObject == null) {
      return;
    }
    // An index outside MovementNames ends the chain quietly, so a ship with no movement names
    // never moves.
    if (!ListUtil.IsIndexInside(stageThing.MovementNames, movementIndex)) {
      return;
    }

    // Movement
    var prefab = this.battleFieldView.AnimationAsset.GetRootPrefab(
      stageThing.MovementNames[movementIndex]
    );
    GameObject ssObject;
    // Only the last movement can loop. A looping last movement keeps the ship alive until it is
    // punished.
    if (movementIndex == stageThing.MaxMovementIndex && stageThing.MovementLoop) {
      ssObject = this.battleFieldView.AnimationView.PlayLoop(
        prefab,
        Vector3.zero
      );
    } else {
      ssObject = this.battleFieldView.AnimationView.PlayOnce(
        prefab,
        Vector3.zero,
        callBack: (GameObject _go) => {
          // After the last non-looping movement the ship is destroyed without dropping its item or
          // reporting the thing.
          if (movementIndex < stageThing.MaxMovementIndex) {
            PlayEnemyShipMovement(stageThing, enemyShipObject, movementIndex + 1);
          } else if (enemyShipObject != null && enemyShipObject.gameObject != null) {
            GameObject.Destroy(enemyShipObject.gameObject);

            // del
            if (this.enemyShipObjects.Contains(enemyShipObject)) {
              this.enemyShipObjects.Remove(enemyShipObject);
            }
          }
        }
      );
    }

    // CallBack
    var callBackMap = new Dictionary<string, System.Action> {
      {
        ShootingGameStageBattleFieldView.CallbackKey.StartMovement,
        () => {
          // Binds the ship's transform to the animation's Enemy object, passing the stage thing's
          // X and Y as the original position, so the ship follows the animation.
          if (enemyShipObject != null && enemyShipObject.gameObject != null) {
            var objectNameMap = SsMotionUtil.GetNameObjectMap(ssObject);
            var objectOnAnimation = objectNameMap[ShootingGameStageBattleFieldView.ObjectName.Enemy];
            var originalPosition = new Vector2(stageThing.X, stageThing.Y);
            enemyShipObject.gameObject.AddMissingComponent<TransformBinder>().Bind(
              objectOnAnimation, originalPosition
            );
          }
        }
      },
      {
        ShootingGameStageBattleFieldView.CallbackKey.Shot,
        () => {
          if (enemyShipObject != null && enemyShipObject.gameObject != null) {
            enemyShipObject.Shoot();
          }
      }}
    };
    // The animation fires these callbacks by key: StartMovement starts the binding, and Shot fires
    // the ship's weapon.
    SsMotionUtil.SetCallBack(ssObject, callBackMap);
  }

}
