/*
 * Sets the gacha group's background texture from the asset dictionary after the base binding.
 */
using UnityEngine;
using GameKit;

public class GachaGroupViewModel : GachaGroupViewModelBase
{
    [SerializeField]
    private UITexture background;

    /*
     *  INITIALIZATION
     */
    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetTexture(background, assetDictionary, entity.BackgroundAssetCode);
    }
}
