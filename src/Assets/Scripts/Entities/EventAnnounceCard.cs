/// <summary>
/// Exposes the card detail texture code, looked up under the key "detail" in AssetCodeMap.
/// </summary>
public class EventAnnounceCard : EventAnnounceCardBase
{
	public string CardDetailTextureAssetCode { get { return AssetCodeMap.AssetCode (ValueKey.CardDetailTexture); } }

	private class ValueKey
	{
		public static readonly string CardDetailTexture = "detail";
	}
}
