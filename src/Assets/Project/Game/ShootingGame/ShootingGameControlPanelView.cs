/*
 * The in-game control bar that holds the pause button. Pressing pause hides the button, notifies
 * the owner and opens a modal ShootingGamePauseView. Resuming from that modal goes through
 * OnClickPlay, which shows the button again and notifies the owner. Leaving for stage select
 * closes the modal and only forwards the callback.
 */
using System;
using UnityEngine;
using GameKit;

public class ShootingGameControlPanelView : PlainView {

    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameControlPanelView");
        }
    }

    // === Serialize Fields ===

    [SerializeField]
    private UISprite pauseButton;

	// === Fields ===
	
	private Action onClickPause;
	private Action onClickPlay;
	private Action onClickStageSelect;
	/// <summary>
	/// While true, the pause button is hidden so it cannot be pressed twice.
	/// </summary>
	private bool isPause;

	// === Methods ===

    public void Initialize(
    	Action onClickPause,
    	Action onClickPlay,
    	Action onClickStageSelect
    ) {
    	this.onClickPause = onClickPause;
    	this.onClickPlay = onClickPlay;
    	this.onClickStageSelect = onClickStageSelect;
        UpdateView();
    }

    private void UpdateView() {
        UIUtil.TrySetActive(pauseButton, !isPause);
    }

    /// <summary>
    /// The owner's pause callback runs before the modal is presented.
    /// </summary>
    public void OnClickPause() {
    	isPause = true;
    	UpdateView();

    	if (onClickPause != null) {
    		onClickPause();
    	}

        ShootingGamePauseView pauseView = this.ParentController().PresentModalView<ShootingGamePauseView>(ShootingGamePauseView.Prefab, false, true);
        pauseView.Initialize(
            onClickPlay: delegate() {
                pauseView.Close();
                // Resuming goes through OnClickPlay so that isPause is cleared and the button
                // reappears before the owner's play callback runs.
                OnClickPlay();
            },
            onClickStageSelect: delegate() {
                pauseView.Close();
                if (onClickStageSelect != null) {
                    onClickStageSelect();
                }
            }
        );
    }

    public void OnClickPlay() {
    	isPause = false;
    	UpdateView();

    	if (onClickPlay != null) {
    		onClickPlay();
    	}
    }
}
