/*
 * After the base class binds the character birthday entity, sets four textures from the asset
 * dictionary: the background and the bonus background, title and list images.
 */
using GameKit;
using UnityEngine;

public class CharacterBirthdayViewModel : CharacterBirthdayViewModelBase
{
    [SerializeField]
    private UITexture backgroundTexture;

    [SerializeField]
    private UITexture bonusBackgroundTexture;

    [SerializeField]
    private UITexture bonusBonusTitleTexture;

    [SerializeField]
    private UITexture bonusListTexture;

    protected override void AfterBindEntityToView()
    {
        backgroundTexture.TrySetTexture(assetDictionary, entity.BackgroundTextureAssetCode);
        bonusBackgroundTexture.TrySetTexture(assetDictionary, entity.BonusBackgroundTextureAssetCode);
        bonusBonusTitleTexture.TrySetTexture(assetDictionary, entity.BonusTitleTextureAssetCode);
        bonusListTexture.TrySetTexture(assetDictionary, entity.BonusListTextureAssetCode);
    }
}
