/// <summary>
/// Adds nothing to IntStringMapEntity; all behaviour comes from the base.
/// </summary>
public class EyeCatchTextureAssetCodeMap: IntStringMapEntity
{
}
