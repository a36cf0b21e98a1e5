/*
 * Extends the base campaign record with its type as an enum, banner and tag asset codes, and a
 * free-form parameter dictionary read from "controller_params" after base initialization.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class Campaign : CampaignBase
{
    protected class ValueKey
    {
        public static readonly string ControllerParams = "controller_params";
    }

    private class AssetCodeKey
    {
        public static readonly string Banner = "banner";
        public static readonly string Tag = "tag";
    }

    /// <summary>
    /// Values match the integer TypeId; a TypeId outside 0 to 3 still casts, giving an unnamed enum
    /// value.
    /// </summary>
    public enum CampaignType { Web = 0, Gacha = 1, Event = 2, Collabo = 3 }

    public IDictionary<string, object> ControllerParams { get; set; }

    public CampaignType Type { get { return (CampaignType)TypeId; } }

    public string BannerAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Banner); } }

    public string TagAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Tag); } }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        ControllerParams = dictionary.Dictionary<object>(ValueKey.ControllerParams);
    }
}
