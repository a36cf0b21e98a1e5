/*
 * Fires a weapon's bullets for the ship that owns it. Each shot starts one action chain per bullet
 * definition, waits the bullet's delay, then takes a bullet object from the supplied factory,
 * places it at the owner's position and fires it. SetAutoShoot repeats Shoot at the weapon's
 * interval.
 */
using System;
using UnityEngine;
using GameKit;

public class ShootingGameWeaponObject : MonoBehaviour {
  public struct Settings {
    public ShootingGameWeapon ShootingGameWeapon;
  }

  Settings settings;
  Func<ShootingGameBulletObject.Settings, ShootingGameBulletObject> takeBulletObject;
  Action onShoot;

  public ShootingGameShipObject Owner { get; set; }

  public void Initialize(
    Settings settings,
    Func<ShootingGameBulletObject.Settings, ShootingGameBulletObject> takeBulletObject,
    Action onShoot
  ) {
    this.settings = settings;
    this.takeBulletObject = takeBulletObject;
    this.onShoot = onShoot;
  }

  public void Shoot() {
    // Without an owner there is no team, direction or position to shoot from, so nothing fires.
    if (this.Owner == null) {
      return;
    }

    foreach (var bullet in settings.ShootingGameWeapon.ShootingGameBullets) {
      // Each bullet gets its own chain, so bullet delays overlap instead of adding up. For
      // example, delays 0 and 0.2 fire at 0 and 0.2, not at 0.2.
      var cm = ActionChainManager.Create(this.gameObject);
      if (bullet.Delay > 0f) {
        cm.Wait(bullet.Delay);
      }
      cm.Add(() => {
        var bulletObjectSettings = new ShootingGameBulletObject.Settings {
          ShootingGameBullet = bullet,
          TeamType = this.Owner.TeamType,
          Direction = this.Owner.ShootingGameShip.DirectionType
        };
        // The factory may return null, and that bullet is then skipped. onShoot below still runs
        // as soon as the chains have started, not after the bullets fire.
        var bulletObject = takeBulletObject(bulletObjectSettings);
        if (bulletObject == null) {
          return;
        }
        PositionUtil.LocalPositionAtXY(
          bulletObject.gameObject,
          this.Owner.transform.localPosition.x,
          this.Owner.transform.localPosition.y
        );
        bulletObject.Fire();
      });
      cm.Execute();
    }

    if (this.onShoot != null) {
      this.onShoot();
    }
  }

  /// <summary>
  /// Reuses one interval component on this object. Passing false pauses shooting without removing
  /// it.
  /// </summary>
  public void SetAutoShoot(bool autoShot) {
    var cbpi = NGUITools.AddMissingComponent<CallBackPerInterval>(this.gameObject);
    cbpi.Interval = settings.ShootingGameWeapon.Interval;
    cbpi.Callback = () => {
      Shoot();
    };
    cbpi.Doing = autoShot;
  }

}
