/*
 * Extends VoiceBase with an unlock condition and an asset code map, both converted in
 * AfterInitialize. VoiceAssetCode looks up the voice key in that map, so AfterInitialize must have
 * set AssetCodeMap before it is read.
 */
using System.Collections;

using GameKit;

public class Voice : VoiceBase
{
    public UnlockCondition UnlockCondition { get; set; }
    public AssetCodeMap AssetCodeMap { get; set; }

    public string VoiceAssetCode {
        get {
            return AssetCodeMap.AssetCode(AssetCodeKey.Voice);
        }
    }

    private class ValueKey
    {
        public static readonly string UnlockConditionHash = "unlock_condition_hash";
        public static readonly string AssetCodeMap = "asset_code_map";
    }

    private class AssetCodeKey
    {
        public static readonly string Voice = "voice";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
        UnlockCondition = dictionary.ConvertToEntity<UnlockCondition>(ValueKey.UnlockConditionHash);
    }
}
