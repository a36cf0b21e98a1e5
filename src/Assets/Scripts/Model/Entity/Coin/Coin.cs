/*
 * Extends the coin record with a campaign flag, icon and description asset codes, a description
 * title and a FullName built from base fields.
 */
using GameKit;
using System.Collections;

public partial class Coin : CoinBase
{
    private class ValueKey
    {
        public static readonly string ShowCampaignMark = "show_campaign_mark";
        public static readonly string IconAsetCode = "icon_aset_code";
        public static readonly string DescriptionAssetCode = "description_asset_code";
        public static readonly string DescriptionTitle = "description_title";
    }

    public bool ShowCampaignMark { get; private set; }
    public string IconAsetCode { get; private set; }
    public string DescriptionAssetCode { get; private set; }
    public string DescriptionTitle { get; private set; }
    public string FullName { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        ShowCampaignMark = dictionary.Value<bool>(ValueKey.ShowCampaignMark);
        IconAsetCode = dictionary.Value<string>(ValueKey.IconAsetCode);
        DescriptionAssetCode = dictionary.Value<string>(ValueKey.DescriptionAssetCode);
        DescriptionTitle = dictionary.Value<string>(ValueKey.DescriptionTitle);
        // Plain concatenation with no separator: Name "Coin" and AdditionalName " x2" give "Coin
        // x2"; a null part counts as empty in C# string concatenation.
        FullName = Name + AdditionalName;
    }
}
