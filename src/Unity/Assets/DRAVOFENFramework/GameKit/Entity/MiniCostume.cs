/// <summary>
/// Mini costume entity adding an icon asset code looked up under "icon" in the inherited
/// AssetCodeMap.
/// </summary>
public class MiniCostume : MiniCostumeBase
{
    #region Convenience Property
    public string IconAssetCode { get { return this.AssetCodeMap.AssetCode(AssetCodeKey.IconAssetCode); } }
    #endregion

    #region Inner classes
    private class AssetCodeKey
    {
        public static readonly string IconAssetCode = "icon";
    }
    #endregion
}
