/*
 * Makes an invincible ship blink by repeatedly fading the object's alpha down and back up.
 */
using UnityEngine;
using GameKit;
using Uween;

public class ShootingGameShipInvincibleEffectFunction : MonoBehaviour {
    // === Fields ===

    private UIWidget shipBody;

    private bool isInvincible;
    private bool isInExecuting;

    // === Methods ===

    void Update() {
    	// StartEffect and EndEffect toggle this flag. ShootingGameShipObject calls them when its
    	// invincibility count rises from zero or falls back to zero.
    	if (!isInvincible) {
    		return;
    	}

        // Stops a new blink from starting while one is still running.
        if (isInExecuting) {
            return;
        }

        isInExecuting = true;

        // One blink fades from 1.0 to 0.3 in 0.2 seconds, then back to 1.0 in 0.2 seconds. Only
        // after that is the next blink allowed.
        TweenA.Add(this.gameObject, 0.2f, 0.3f).From(1.0f).Then(delegate() {
            TweenA.Add(this.gameObject, 0.2f, 1.0f).Then(delegate() {
                isInExecuting = false;
            });
        });
    }

    public void Initialize(UIWidget shipBody) {
        this.shipBody = shipBody;
    }
    
    public void StartEffect() {
        isInvincible = true;
        // Clears the running flag, so the next Update starts a blink at once.
        isInExecuting = false;
    }

    public void EndEffect() {
        isInvincible = false;

        if (shipBody != null) {
            // Restores full opacity, because stopping may land partway through a fade.
            shipBody.alpha = 1.0f;
        }
    }
}
