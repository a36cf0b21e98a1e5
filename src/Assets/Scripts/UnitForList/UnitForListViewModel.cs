/*
 * Binds a unit list entry: it stores the asset dictionary and the entity, shows the Id and name,
 * and sets the logo and detail logo textures. The one-argument overload binds with no dictionary.
 * LoadLazyAssets and UnloadLazyAssets reuse the stored dictionary and entity, so they must follow
 * a bind.
 */
using UnityEngine;
using GameKit;
using System.Collections.Generic;

public class UnitForListViewModel : MonoBehaviour
{
    /// <summary>
    /// Kept from the last bind for the lazy load and unload calls.
    /// </summary>
    Dictionary<string, Asset> assetDictionary;

    UnitForList entity;

    [SerializeField]
    UILabel Id;
    [SerializeField]
    UILabel Name;

    [SerializeField]
    UITexture UnitLogoTexture;

    [SerializeField]
    UITexture UnitLogoDetailTexture;

    public UnitForList Entity
    {
        get { return this.entity; }
    }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, UnitForList entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;
        
        GameKit.UIUtil.TrySetText(Id, entity.Id);
        GameKit.UIUtil.TrySetText(Name, entity.Name);
		GameKit.UIUtil.TrySetTexture(this.UnitLogoTexture, this.assetDictionary, this.entity.UnitLogoTextureAssetCode);
		GameKit.UIUtil.TrySetTexture(this.UnitLogoDetailTexture, this.assetDictionary, this.entity.UnitLogoDetailTextureAssetCode);
    }

    public void BindEntityToView(UnitForList entity)
    {
        // Passes a null dictionary, so the texture calls and later lazy calls receive null.
        this.BindEntityToView(null, entity);
    }

	public void LoadLazyAssets()
	{
		GameKit.UIUtil.TrySetTextureLazy(this.UnitLogoTexture, this.assetDictionary, entity.UnitLogoTextureAssetCode);
		GameKit.UIUtil.TrySetTextureLazy(this.UnitLogoDetailTexture, this.assetDictionary, entity.UnitLogoDetailTextureAssetCode);
	}

	public void UnloadLazyAssets()
	{
		GameKit.UIUtil.TryUnSetTextureLazy(this.UnitLogoTexture, this.assetDictionary, entity.UnitLogoTextureAssetCode);
		GameKit.UIUtil.TryUnSetTextureLazy(this.UnitLogoDetailTexture, this.assetDictionary, entity.UnitLogoDetailTextureAssetCode);
	}
}
