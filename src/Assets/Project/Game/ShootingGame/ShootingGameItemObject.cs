/*
 * An item that drifts across the field and that a ship can collect. Initialize binds the item's
 * visuals, then starts a one-second tween that drives the Rigidbody2D velocity. When a ship's
 * trigger touches the item, the ship reads ShootingGameItem and calls Receive, which forwards to
 * the owner's onReceived callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using Uween;

public class ShootingGameItemObject : MonoBehaviour {

    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameItemObject");
        }
    }

    // === Serialize Fields ===

    [SerializeField]
    private ShootingGameItemViewModel shootingGameItemViewModel;

    [SerializeField]
    private UITexture body;

    // === Fields ===

    private ShootingGameItem shootingGameItem;

    // === Events ===

    private Action onReceived;

    // === Properties ===

	public ShootingGameItem ShootingGameItem {
	    get {
	    	return shootingGameItem;
	    }
	}

	// === Methods ===

    public void Initialize(ShootingGameItem shootingGameItem, Dictionary<string, Asset> assetDictionary, Action onReceived) {
        this.shootingGameItem = shootingGameItem;
        this.onReceived = onReceived;
        shootingGameItemViewModel.BindEntityToView(assetDictionary, shootingGameItem);

        body.MakePixelPerfect();

        // The velocity moves from (1, 0) to (−1, 0) over one second. The item starts moving right,
        // slows through zero at half time, and ends moving left.
        TweenVelocity.Add(this.gameObject, 1.0f, new Vector2(-1.0f, 0.0f)).From(new Vector2(1.0f, 0.0f));
    }

    public void Receive() {
        if (onReceived != null) {
            onReceived();
        }
    }

    // === Classes ===

    private class TweenVelocity : TweenVec2 {

        // === Static Methods ===

        public static TweenVelocity Add(GameObject g, float duration, Vector2 to) {
            // Adds the tween component to the given object. Its value is then stepped by the tween
            // base class.
            return TweenVec2.Add<TweenVelocity>(g, duration, to);
        }

        // === Fields ===

        private Vector2 rawValue;

        // === Overrides ===

        public override Vector2 value {
            get { return rawValue; }
            // Each tween step writes straight to the Rigidbody2D. The object needs that component,
            // or GetComponent returns null here.
            set {
                rawValue = value;
                GetComponent<Rigidbody2D>().velocity = rawValue;
            }
        }
    }
}
