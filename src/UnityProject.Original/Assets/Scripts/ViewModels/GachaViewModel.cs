/*
 * Shows a Gacha's name, description and four textures on a view built on EntityViewModel. Data
 * enters either through the Gacha property, whose setter rebinds at once, or through
 * BindEntityToView, which also replaces the asset dictionary. Both paths end in BindDataToView.
 * Text needs only a gacha, while textures need both a gacha and assets.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class GachaViewModel : EntityViewModel
{
    [SerializeField]
    private UILabel Name;
    [SerializeField]
    private UILabel Description;
    [SerializeField]
    private UITexture eyecatchTexture;
    [SerializeField]
    private UITexture bannerTexture;
    [SerializeField]
    private UITexture logoTexture;
    [SerializeField]
    private UITexture backgroundTexture;

    private Gacha gacha;
    public Gacha Gacha
    {
        get => gacha;
        // Every assignment rebinds immediately with whatever assets are already stored.
        set
        {
            gacha = value;
            BindDataToView();
        }
    }

    protected override void BindDataToView()
    {
        // A null gacha skips all updates, so the view keeps what it last showed.
        if (gacha != null)
        {
            // Called on the label directly, so Name and Description must be assigned in the
            // inspector.
            Name.SetText(gacha.Name);
            Description.SetText(gacha.Description);

            // Paid gachas go to the coin path and others to the PP path; both methods are empty.
            if (gacha.Paid)
            {
                UpdateViewAsCoinGacha();
            }
            else
            {
                UpdateViewAsPPGacha();
            }
        }

        // Textures are loaded only when both the dictionary and the gacha are present.
        if (assets != null && gacha != null)
        {
            UIUtil.TrySetTexture(eyecatchTexture, assets, gacha.EyecatchTextureAssetCode);
            UIUtil.TrySetTexture(bannerTexture, assets, gacha.BannerAssetCode);
            UIUtil.TrySetTexture(logoTexture, assets, gacha.LogoTextureAssetCode);
            UIUtil.TrySetTexture(backgroundTexture, assets, gacha.BackgroundAssetCode);
        }
    }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Gacha gacha)
    {
        this.assets = assetDictionary;
        // Sets the field rather than the property, so the view binds once below instead of twice.
        this.gacha = gacha;

        BindDataToView();
    }

    private void UpdateViewAsPPGacha() { }

    private void UpdateViewAsCoinGacha() { }
}
