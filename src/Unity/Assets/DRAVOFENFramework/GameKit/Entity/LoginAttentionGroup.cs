/// <summary>
/// Login attention group adding a background texture asset code looked up under "background" in the
/// inherited AssetCodeMap.
/// </summary>
public class LoginAttentionGroup : LoginAttentionGroupBase
{
    #region Property
    public string BackgroundTextureAssetCode{get {return this.AssetCodeMap.AssetCode(AssetCodeKey.Background);}}
    #endregion

    #region Inner classes
    class AssetCodeKey
    {
        public static readonly string Background = "background";
    }
    #endregion
}
