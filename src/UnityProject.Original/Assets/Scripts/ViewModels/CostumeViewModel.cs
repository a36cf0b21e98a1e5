/*
 * Extends the costume view with an icon texture and a combined label of costume name and character
 * name. The base class is not shown here; the override runs as its AfterBindEntityToView hook
 * using the inherited asset dictionary and entity. LoadLazyAssets and UnloadLazyAssets load and
 * release the same icon and are meant to be paired.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class CostumeViewModel : CostumeViewModelBase
{
    [SerializeField]
    private UITexture costumeIcon;
    [SerializeField]
    private UILabel nameAndCharacterName;

    /*
     *  INITIALIZATION
     */
    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetTexture(this.costumeIcon, assetDictionary, entity.IconAssetCode);
        // The character name is looked up from the shared CharacterNameCatalog by the costume's
        // CharacterId and combined with the costume name through the localized ParenthesisFormat.
        UIUtil.TrySetText(this.nameAndCharacterName, string.Format(AppLocalization.Dictionary.ParenthesisFormat,
                                                                   entity.Name,
                                                                   SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(entity.CharacterId)));
    }


    /*
     *  LAZY LOADING
     */
    public void LoadLazyAssets()
    {
        // Uses the entity and dictionary saved by the last bind, so it must be called after
        // binding.
        UIUtil.TrySetTextureLazy(this.costumeIcon, this.assetDictionary, this.entity.IconAssetCode);
    }

    public void UnloadLazyAssets()
    {
        UIUtil.TryUnSetTextureLazy(this.costumeIcon, this.assetDictionary, this.entity.IconAssetCode);
    }
}
