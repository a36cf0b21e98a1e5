/*
 * A ship on the battlefield, either the player's or an enemy. It sizes its collider from its body
 * and carries one weapon object. Its trigger callback handles item pickups, enemy bullets and, for
 * the player's ship, contact with enemy ships. Damage takes one life. At zero it raises
 * OnPunishment once, and otherwise it raises OnReceiveDamage. Invincibility is counted, so
 * overlapping sources nest, and while it lasts bullets and rams are ignored. Collisions count only
 * while IsInBattle is true and, when a field check was given, while the ship's local position is
 * inside the field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class ShootingGameShipObject : MonoBehaviour, IShootingGameTeam {
    // === Prefab ===

    public static GameObject Prefab {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameShipObject");
        }
    }

    // === Serialize Fields ===

    [SerializeField]
    private UITexture body;

    [SerializeField]
    private BoxCollider2D objectCollider;

    [SerializeField]
    private ShootingGameShipViewModel shootingGameShipViewModel;

    // === Fields ===
    
    private int setInvincibleCount;

    // === Fields ===

    private Settings settings;

    private int currentLife;

    private ShootingGameWeaponObject weaponObject;

    /// <summary>
    /// An optional check of the ship's local position. When it is null, collisions are accepted
    /// anywhere.
    /// </summary>
    private Func<Vector2, bool> isInBattleField;

    // === Properties ===

    public ShootingGameShip ShootingGameShip {
      get {
          return settings.ShootingGameShip;
      }
    }

	// === Properties ===

	public ShootingGameTeamType TeamType {
		get {
			return settings.TeamType;
		}
	}

    public Vector2 Size {
        get {
            return body.localSize;
        }
    }

    public int CurrentLife {
        get {
            return currentLife;
        }
    }

    // === Events ===

    public Action OnReceiveDamage {
        get;
        set;
    }
    public Action OnPunishment {
        get;
        set;
    }
    public Action<ShootingGameItem> OnReceiveItem {
        get;
        set;
    }

    // === Properties ===

    public bool IsInBattle {
        get;
        set;
    }

    // === Methods ===

    public void Initialize(Settings settings, Dictionary<string, Asset> assetDictionary, Func<Vector2, bool> isInBattleField) {
        this.settings = settings;
        this.isInBattleField = isInBattleField;
        // Life starts from the ship data, so a Life of 3 survives two hits and triggers punishment
        // on the third.
        currentLife = settings.ShootingGameShip.Life;
        shootingGameShipViewModel.BindEntityToView(assetDictionary, settings.ShootingGameShip);
        body.MakePixelPerfect();

        // A ColliderScale of 0 is read as "not set", giving a hitbox equal to the body size. A
        // scale of 0.5 halves both sides.
        float scale = settings.ShootingGameShip.ColliderScale;
        if (scale == 0) {
          scale = 1.0f;
        }

        objectCollider.size = body.localSize * scale;
    }

    /// <summary>
    /// Destroys the previously equipped weapon, if it still exists, then parents the new one under
    /// this ship and makes this ship its owner.
    /// </summary>
    public void EquipWeaponObject(ShootingGameWeaponObject weaponObject) {
        if (this.weaponObject != null && this.weaponObject.gameObject) {
            UnityEngine.Object.Destroy(this.weaponObject.gameObject);
        }

        GameObjectUtil.BelongToParentGameObject(weaponObject.gameObject, this.gameObject);
        weaponObject.Owner = this;
        this.weaponObject = weaponObject;
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (!IsInBattle) {
            return;
        }

        // Contacts outside the battlefield are ignored, for example while the ship is still
        // entering the screen.
        if (isInBattleField != null) {
            if (!isInBattleField(new Vector2(transform.localPosition.x, transform.localPosition.y))) {
                return;
            }
        }

        // Item pickup is checked before invincibility, so an invincible ship can still collect
        // items.
        ShootingGameItemObject item = collider.gameObject.GetComponent<ShootingGameItemObject>();
        if (item != null && OnReceiveItem != null) {
            OnReceiveItem(item.ShootingGameItem);

            item.Receive();
        }

        if (!IsInvinsible()) {
            ShootingGameBulletObject bullet = collider.gameObject.GetComponent<ShootingGameBulletObject>();
            // Same-team bullets pass through. A hit costs one life, and then the bullet's own
            // collide callback runs.
            if (bullet != null && this.TeamType != bullet.TeamType) {
                ReceiveDamage();
                bullet.Collide();
            }	

            ShootingGameShipObject ship = collider.gameObject.GetComponent<ShootingGameShipObject>();
            // Only the player's ship takes damage from ramming an enemy ship. Enemies are not hurt
            // by each other or by the player's body.
            if (ship != null && this.TeamType == ShootingGameTeamType.Player && ship.TeamType == ShootingGameTeamType.Enemy) {
                ReceiveDamage();
            }
        }
    }

    /// <summary>
    /// Life keeps decreasing past zero on further hits, but punishment is cleared after its first
    /// call, so it runs only once.
    /// </summary>
    void ReceiveDamage() {
        currentLife--;
        if (currentLife > 0) {
            if (OnReceiveDamage != null) {
                OnReceiveDamage();
            }
        } else {
            if (OnPunishment != null) {
                OnPunishment();
                OnPunishment = null;
            }
        }
    }

    /// <summary>
    /// Firing is blocked outside battle even when a weapon is equipped.
    /// </summary>
    public void Shoot() {
        if (!IsInBattle) {
            return;
        }

        if (weaponObject != null) {	
	        weaponObject.Shoot();
        }
    }

    public void SetAutoShot(bool autoShot) {
        if (weaponObject != null) {	
            weaponObject.SetAutoShoot(autoShot);
        }
    }

    /// <summary>
    /// Requests nest: on, on, off leaves the count at 1 and the ship still invincible. An off at a
    /// count of 0 is ignored, so the count never goes negative. The blink starts only on the first
    /// on and stops only when the last request is released.
    /// </summary>
    public void SetInvincible(bool invincible) {
        ShootingGameShipInvincibleEffectFunction invincibleEffectFunction = NGUITools.AddMissingComponent<ShootingGameShipInvincibleEffectFunction>(body.gameObject);
        invincibleEffectFunction.Initialize(body);

        if (invincible) {	
          setInvincibleCount++;
          if (setInvincibleCount == 1) {
              invincibleEffectFunction.StartEffect();
          }
        } else {
          if (setInvincibleCount > 0) {
              setInvincibleCount--;
              if (setInvincibleCount == 0) {
                  invincibleEffectFunction.EndEffect();
              }
          }
        }
    }

    private bool IsInvinsible() {
        return setInvincibleCount > 0;
    }

    // === Structs ===

    public struct Settings {
        public ShootingGameShip ShootingGameShip;
        public ShootingGameTeamType TeamType;
	}
}
