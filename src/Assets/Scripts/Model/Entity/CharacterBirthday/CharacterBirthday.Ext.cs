public partial class CharacterBirthday
{
    public enum PresentType { BOX_S = 1, BOX_L = 2 } // 誕生日プレゼントの箱の種類

    /// <summary>
    /// Key names inside AssetCodeMap; each property below passes one of them to
    /// AssetCodeMap.AssetCode.
    /// </summary>
    private class AssetCodeKey
    {
        public static readonly string Background = "background";
        public static readonly string BonusBackground = "bonus_background";
        public static readonly string BonusTitle = "bonus_title";
        public static readonly string BonusList = "bonus_list";
        public static readonly string Sd = "sd";
    }

    /// <summary>
    /// These getters look the code up on every access and cache nothing, so AssetCodeMap must be
    /// set before use; a null AssetCodeMap throws NullReferenceException.
    /// </summary>
    public string BackgroundTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Background); } }
    public string BonusBackgroundTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.BonusBackground); } }
    public string BonusTitleTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.BonusTitle); } }
    public string BonusListTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.BonusList); } }
    public string SdAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Sd); } }
}
