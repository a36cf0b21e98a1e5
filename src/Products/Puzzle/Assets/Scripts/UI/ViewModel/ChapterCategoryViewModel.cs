/*
 * Adds a header texture to the chapter category view, set from the asset dictionary after the base
 * class binds the entity and set again through the lazy path by LoadLazyTexture.
 */
using GameKit;
using UnityEngine;

public class ChapterCategoryViewModel : ChapterCategoryViewModelBase
{
    [SerializeField]
    private UITexture headerTexture;

    protected override void AfterBindEntityToView()
    {
        headerTexture.SetTextureFromAsset(assetDictionary, entity.HeaderTextureAssetCode);
    }

    public void LoadLazyTexture()
    {
        headerTexture.TrySetTextureLazy(assetDictionary, entity.HeaderTextureAssetCode);
    }
}
