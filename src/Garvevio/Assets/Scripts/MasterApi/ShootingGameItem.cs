/// <summary>
/// Item entity that casts TypeId to the Type enum (1 score, 2 weapon level, 3 ship count, 4
/// invincible) and looks up body and pickup sound asset codes in AssetCodeMap.
/// </summary>
public class ShootingGameItem : ShootingGameItemBase
{
	public class AssetCodeKey
	{
		public static readonly string Body = "body";
		public static readonly string SeReceived = "se_received";
	};

	public enum Type
	{
		Score = 1,
		WeaponLevel = 2,
		ShipCount = 3,
		Invincible = 4,
	};

	public Type TypeValue
	{
		get
		{
			return (Type)TypeId;
		}
	}

	public string BodyTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Body);
		}
	}

	public string SeReceivedAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SeReceived);
		}
	}
}
