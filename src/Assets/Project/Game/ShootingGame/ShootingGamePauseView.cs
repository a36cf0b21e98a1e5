/*
 * The pause modal. It wires a play button and a stage-select button to the callbacks supplied by
 * ShootingGameControlPanelView.
 */
using System;
using UnityEngine;
using GameKit;

public class ShootingGamePauseView : PlainView {

    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGamePauseView");
        }
    }

    // === Fields ===

    [SerializeField]
    private GameObject play;

    [SerializeField]
    private GameObject stageSelect;

    // === Methods ===

    public void Initialize(Action onClickPlay, Action onClickStageSelect) {
        AddTouchAction(play, onClickPlay);
        AddTouchAction(stageSelect, onClickStageSelect);
    }

    private void AddTouchAction(GameObject target, System.Action action) {
        // Adds the listener only if the button lacks one, so existing listeners are reused.
        TouchEventListener tel = NGUITools.AddMissingComponent<TouchEventListener>(target);
        tel.onClick += delegate(GameObject _go, Vector2 _pos) {
            // Clearing the action means a second tap on the same button does nothing.
            if (action != null) {
                action();
                action = null;
            }
        };
    }
}
