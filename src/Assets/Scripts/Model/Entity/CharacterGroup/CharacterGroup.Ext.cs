public partial class CharacterGroup
{
    public class AssetCodeKey
    {
        public static readonly string Logo = "logo";
    }

    /// <summary>
    /// Group kinds with fixed numbers 1 to 6; inside CharacterGroup this nested name hides
    /// System.Type.
    /// </summary>
    public enum Type
    {
        Unit = 1,
        Class = 2,
        Committee = 3,
        Club = 4,
        Bond = 5,
        School = 6,
    }

    public string LogoTextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.Logo); } }
}
