public partial class CharacterBirthdayCelebration
{
    public class AssetCodeKey
    {
        public static readonly string Sd = "sd";
    }

    /// <summary>
    /// Looked up in AssetCodeMap under the key "sd" on every access.
    /// </summary>
    public string SdAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Sd); } }
}
