/*
 * Binds a character list entry (id, name and three textures) without a shared base class. It keeps
 * the asset dictionary and entity from the last bind so LoadLazyAssets can set the same textures
 * later, so BindEntityToView must run first. UnloadLazyAssets does nothing.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterForListViewModel : MonoBehaviour
{
    private Dictionary<string, Asset> assetDictionary;
    private CharacterForList entity;

    [SerializeField]
    private UILabel Id;

    [SerializeField]
    private UILabel Name;

    [SerializeField]
    private UITexture CharacterIconTexture;

    [SerializeField]
    private UITexture CharacterListTexture;

    [SerializeField]
    private UITexture CharacterUnitIconTexture;

    public CharacterForList Entity
    {
        get
        {
            return entity;
        }
    }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CharacterForList entity)
    {
        // Stored for LoadLazyAssets, which takes no arguments and reads these fields.
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        Id.TrySetText(entity.Id);
        Name.TrySetText(entity.Name);
        CharacterIconTexture.TrySetTexture(assetDictionary, entity.CharacterIconTextureAssetCode);
        CharacterListTexture.TrySetTexture(assetDictionary, entity.CharacterListTextureAssetCode);
        CharacterUnitIconTexture.TrySetTexture(assetDictionary, entity.CharacterUnitIconTextureAssetCode);
    }

    public void BindEntityToView(CharacterForList entity)
    {
        // Binds without an asset dictionary by passing null, so the texture calls receive no
        // dictionary.
        BindEntityToView(null, entity);
    }

    public void LoadLazyAssets()
    {
        CharacterIconTexture.TrySetTextureLazy(assetDictionary, entity.CharacterIconTextureAssetCode);
        CharacterListTexture.TrySetTextureLazy(assetDictionary, entity.CharacterListTextureAssetCode);
        CharacterUnitIconTexture.TrySetTextureLazy(assetDictionary, entity.CharacterUnitIconTextureAssetCode);
    }

    public void UnloadLazyAssets()
    {
    }
}
