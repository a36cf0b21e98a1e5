/*
 * After base binding, fills three textures from the shared asset dictionary: body, icon and pilot
 * icon. Each texture uses its own asset code on the entity.
 */
using UnityEngine;
using GameKit;

public class ShootingGameShipViewModel : ShootingGameShipViewModelBase
{
    [SerializeField]
    private UITexture bodyTexture;
    [SerializeField]
    private UITexture iconTexture;
    [SerializeField]
    private UITexture pilotIconTexture;

    protected override void AfterBindEntityToView()
    {
        GameKit.UIUtil.TrySetTexture(this.bodyTexture, assetDictionary, entity.BodyTextureAssetCode);
        GameKit.UIUtil.TrySetTexture(this.iconTexture, assetDictionary, entity.IconTextureAssetCode);
        GameKit.UIUtil.TrySetTexture(this.pilotIconTexture, assetDictionary, entity.PilotIconTextureAssetCode);
    }
}
