/*
 * Exposes a weapon's shot sound-effect asset code, looked up by the se_shot key.
 */
using GameKit;

public class ShootingGameWeapon : ShootingGameWeaponBase
{
  public string SeShotAssetCode
  {
    get { return AssetCodeMap.AssetCode(AssetCodeKey.SeShot); }
  }

  public class AssetCodeKey
  {
    public static readonly string SeShot = "se_shot";
  }
}
