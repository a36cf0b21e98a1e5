/*
 * Adds a logo texture to the character group view, set only when the base class holds an asset
 * dictionary.
 */
using GameKit;
using UnityEngine;

public class CharacterGroupViewModel : CharacterGroupViewModelBase
{
    [SerializeField]
    private UITexture logo;

    protected override void AfterBindEntityToView()
    {
        if (assetDictionary != null)
        {
            logo.TrySetTexture(assetDictionary, entity.LogoTextureAssetCode);
        }
    }
}
