public partial class Costume
{
    /// <summary>
    /// Keys for the costume image and its icon; each getter below queries AssetCodeMap with one of
    /// them on every access.
    /// </summary>
    private class AssetCodeKey
    {
        public static readonly string CostumeAssetCode = "costume";
        public static readonly string IconAssetCode = "icon";
    }

    public string CostumeAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.CostumeAssetCode); } }
    public string IconAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.IconAssetCode); } }
}
