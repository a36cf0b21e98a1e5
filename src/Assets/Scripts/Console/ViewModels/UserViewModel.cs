/*
 * After the base binding, shows next level exp, produce points and coins with digit grouping,
 * fills two exp gauges, and sets the card icon when assets are present.
 */
using UnityEngine;

public class UserViewModel : UserViewModelBase
{
    [SerializeField]
    UILabel NextLevelExp;

    [SerializeField]
    UISprite verticalExpGauge;

    [SerializeField]
    UISprite horizontalExpGauge;

    [SerializeField]
    UITexture iconTexture;

    protected override void AfterBindEntityToView()
    {
        NextLevelExp.SetText(entity.NextLevelExp);
        // {0:#,0} groups thousands, so 1234567 becomes 1,234,567 under a culture that groups with
        // commas.
        ProducePoint.SetText(string.Format("{0:#,0}", entity.ProducePoint));
        Coin.SetText(string.Format("{0:#,0}", entity.Coin));
        // Exp is cast to float first so the ratio keeps its fraction: 30 of 120 fills 0.25 of each
        // gauge.
        verticalExpGauge.SetGaugeValue(UIBasicSprite.FillDirection.Vertical, (float)entity.Exp / entity.NextLevelExp);
        horizontalExpGauge.SetGaugeValue(UIBasicSprite.FillDirection.Horizontal, (float)entity.Exp / entity.NextLevelExp);
        if(assetDictionary != null)
        {
            iconTexture.SetTextureFromAsset(assetDictionary, entity.CardIconAssetCode);
        }
    }
}
