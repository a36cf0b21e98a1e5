/*
 * Wraps a background-music record from BgmBase, adding typed access to its type id, the asset
 * codes for its track and icon, and an unlock condition. The unlock condition is built from a
 * nested entry when the base initialization hands over the raw dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class Bgm : BgmBase
{
    private class ValueKey
    {
        public static readonly string UnlockConditionHash = "unlock_condition_hash";
    }

    private class AssetCodeKey
    {
        public static readonly string Bgm = "bgm";
        public static readonly string IconAssetCode = "icon";
    }

    public enum BgmType
    {
        EventBgm    = 1,
        UnitSong    = 2,
        CampaignBgm = 3,
    }

    public UnlockCondition UnlockCondition { get; set; }

    public BgmType Type { get { return (BgmType)TypeId; } }

    public string BgmAssetCode
    {
        get
        {
            // The key is checked first, so a record without a track code yields null; callers must
            // treat null as having no audio.
            if (this.AssetCodeMap.AssetCodeDictionary.ContainsKey(AssetCodeKey.Bgm))
            {
                return AssetCodeMap.AssetCode(AssetCodeKey.Bgm);
            }
            return null;
        }
    }

    public string IconAssetCode
    {
        get
        {
            return AssetCodeMap.AssetCode(AssetCodeKey.IconAssetCode);
        }
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UnlockCondition = dictionary.ConvertToEntity<UnlockCondition>(ValueKey.UnlockConditionHash);
    }
}
