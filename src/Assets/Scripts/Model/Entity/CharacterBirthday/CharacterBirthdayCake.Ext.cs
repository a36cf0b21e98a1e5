public partial class CharacterBirthdayCake
{
    /// <summary>
    /// Public, so code outside the class can reuse these key strings; each getter looks its code up
    /// on every access.
    /// </summary>
    public class AssetCodeKey
    {
        public static readonly string Icon = "icon";
        public static readonly string IconNoDish = "icon_no_dish";
    }

    public string IconTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Icon); } }
    public string IconNoDishTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.IconNoDish); } }
}
