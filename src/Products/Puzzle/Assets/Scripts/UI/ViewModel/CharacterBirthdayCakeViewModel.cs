/*
 * After the base class binds the birthday cake entity, sets its two icon textures, with and
 * without the dish, from the asset dictionary.
 */
using GameKit;
using UnityEngine;

public class CharacterBirthdayCakeViewModel : CharacterBirthdayCakeViewModelBase
{
    [SerializeField]
    private UITexture iconTexture;

    [SerializeField]
    private UITexture iconNoDishTexture;

    protected override void AfterBindEntityToView()
    {
        iconTexture.TrySetTexture(assetDictionary, entity.IconTextureAssetCode);
        iconNoDishTexture.TrySetTexture(assetDictionary, entity.IconNoDishTextureAssetCode);
    }
}
