public partial class CollaboCampaign
{
    private class AssetCodeKey
    {
        public static readonly string Background = "background";
    }

    /// <summary>
    /// Looked up in AssetCodeMap on each access, so AssetCodeMap must be set first.
    /// </summary>
    public string BackgroundTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Background); } }
}
