/*
 * A fired bullet. It is placed and pushed by a Rigidbody2D force taken from its ShootingGameBullet
 * data, and it reports its team so ships can ignore friendly fire. Initialize must run before
 * Fire, because Fire reads the stored settings. When a ship hits the bullet it calls Collide,
 * which hands control back through the onCollide callback supplied by the owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class ShootingGameBulletObject : MonoBehaviour, IShootingGameTeam {
    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameBulletObject");
        }
    }

    // === Serialize Fields ===

    [SerializeField]
    private UITexture body;

    [SerializeField]
    private Rigidbody2D rbody;

    // === Fields ===

    private Settings settings;
	/// <summary>
	/// Supplied by whoever spawned the bullet. It is run when a ship reports a hit.
	/// </summary>
	private Action onCollide;

	// === IShootingGameTeam ===

	public ShootingGameTeamType TeamType {
		get {
			return settings.TeamType;
		}
	}

	// === Properties ===

    public Vector2 Size {
        get {
            return body.localSize;
        }
    }

    /// <summary>
    /// Loads the body texture from the preloaded asset dictionary and sizes the widget to that
    /// texture.
    /// </summary>
    public void Initialize(Settings settings, Dictionary<string, Asset> assetDictionary, Action onCollide) {
        this.settings = settings;
        this.onCollide = onCollide;

        UIUtil.TrySetTexture(body, assetDictionary, settings.ShootingGameBullet.BodyTextureAssetCode);
        body.MakePixelPerfect();
    }

    public void Fire() {
        // Clears any leftover motion first, so an object that is reused starts from rest before
        // the new force is added.
        rbody.velocity = Vector2.zero;
        rbody.angularVelocity = 0.0f;

        Vector3 adjustPos = new Vector3(settings.ShootingGameBullet.PositionX, settings.ShootingGameBullet.PositionY, 0);
        Vector2 direction = new Vector2(settings.ShootingGameBullet.DirectionX, settings.ShootingGameBullet.DirectionY);
        float scale = settings.ShootingGameBullet.Scale;
        // A Scale of 0 is read as "not set" and falls back to full size.
        if (scale == 0) {
        	scale = 1.0f;
        }
        Vector2 thrust = settings.ShootingGameBullet.Thrust * direction;

        // Facing left mirrors both the spawn offset and the horizontal push. For example, an
        // offset x of 20 with thrust x of 300 becomes −20 and −300.
        if (settings.Direction == ShootingGame.DirectionType.Left) {
        	adjustPos.x *= -1;
        	thrust.x *= -1;
        }

        // The offset is added to wherever the bullet already sits, so it is relative to the spawn
        // point set before Fire.
        transform.localPosition += adjustPos;
        transform.localScale = new Vector3(scale, scale, 1);
        rbody.AddForce(thrust);
    }

    public void Collide() {
		if (onCollide != null) {
			onCollide();
		}
    }

    // === Structs ===

    public struct Settings {
           public ShootingGameBullet ShootingGameBullet;
           public ShootingGameTeamType TeamType;

		public ShootingGame.DirectionType Direction;
	}
}
