public partial class CharacterForList
{
    /// <summary>
    /// Borrows Character.AssetCodeKey, so a list entry's asset_code_map must use the same key names
    /// as a full Character.
    /// </summary>
    public string CharacterIconTextureAssetCode { get { return AssetCodeMap.AssetCode(Character.AssetCodeKey.CharacterIcon); } }
    public string CharacterListTextureAssetCode { get { return AssetCodeMap.AssetCode(Character.AssetCodeKey.CharacterList); } }
    public string CharacterUnitIconTextureAssetCode { get { return AssetCodeMap.AssetCode(Character.AssetCodeKey.CharacterUnitIcon); } }
}
