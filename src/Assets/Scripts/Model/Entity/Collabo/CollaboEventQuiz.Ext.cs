public partial class CollaboEventQuiz
{
    private class AssetCodeKey
    {
        public static readonly string CollaboEventQuizImage = "image";
    }

    /// <summary>
    /// Reads the quiz image code from AssetCodeMap under the key "image" on each access.
    /// </summary>
    public string TextureAssetCode { get { return AssetCodeMap.AssetCode(AssetCodeKey.CollaboEventQuizImage); } }
}
