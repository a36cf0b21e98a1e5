/*
 * The game-over screen. It keeps its continue and back buttons hidden while the stage's game-over
 * effect plays. Once the wait for that clip's length ends, it queues the ship's voice and then the
 * boss's voice in sequence, and reveals and wires the buttons without waiting for the voices.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using Uween;

public class ShootingGameGameOverView : PlainView {

    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameGameOverView");
        }
    }

    // === Fields ===

    [SerializeField]
    private GameObject toContinue;

    [SerializeField]
    private GameObject toBack;

    // === Methods ===

    public void Initialize(ShootingGameStage stage, ShootingGameShip ship, System.Action onClickToContinue, System.Action onClickToBack) {
    	// Hidden first, so the player cannot choose before the game-over effect has had its time.
    	UIUtil.TrySetActive(toContinue, false);
        UIUtil.TrySetActive(toBack, false);

    	
  		ShootingGameAudioPlayer.SharedInstance.Play(stage.SeGameOverAssetCode, AudioPlayService.AudioLayerType.SE, delegate() {
  			List<ShootingGameAudioPlayer.PlayInfo> playList = ShootingGameAudioPlayer.SharedInstance.CreatePlayList();
              playList.Add(new ShootingGameAudioPlayer.PlayInfo(ship.VoiceGameOverAssetCode, AudioPlayService.AudioLayerType.Voice));
  			playList.Add(new ShootingGameAudioPlayer.PlayInfo(stage.VoiceBossGameOverAssetCode, AudioPlayService.AudioLayerType.Voice));
  			// No completion is needed here. Entries with empty codes are passed over at once, so a
  			// missing voice does not stall the list.
  			ShootingGameAudioPlayer.SharedInstance.Play(playList, null);

	        UIUtil.TrySetActive(toContinue, true);
	        UIUtil.TrySetActive(toBack, true);

	        AddTouchAction(toContinue, onClickToContinue);
	        AddTouchAction(toBack, onClickToBack);
  		});
    }

    /// <summary>
    /// The action is set to null after its first run, so each button fires at most once even when
    /// tapped repeatedly.
    /// </summary>
    private void AddTouchAction(GameObject target, System.Action action) {
        TouchEventListener tel = TouchEventListener.Get(target);
        tel.onClick += delegate(GameObject _go, Vector2 _pos) {
            if (action != null) {
                action();
                action = null;
            }
        };
    }
}
