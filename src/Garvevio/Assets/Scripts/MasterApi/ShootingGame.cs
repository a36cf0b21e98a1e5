/// <summary>
/// Shooting game entity whose asset code properties each look up one fixed key, such as "title" or
/// "bgm", in the inherited AssetCodeMap on every read. Its DirectionType enum names direction ids 1
/// (Right) and 2 (Left), and ShootingGameShip casts its own DirectionTypeId into that enum.
/// </summary>
public class ShootingGame : ShootingGameBase
{
	public class AssetCodeKey
	{
		public static readonly string Title = "title";
		public static readonly string Background = "background";
		public static readonly string Bgm = "bgm";
		public static readonly string SeCancel = "se_cancel";
		public static readonly string SeOK = "se_ok";
		public static readonly string SeTap = "se_tap";
	};

	public enum DirectionType
	{
		Right = 1,
		Left = 2,
	};

	public string TitleTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Title);
		}
	}

	public string BackgroundTextureAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Background);
		}
	}

	public string BgmAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.Bgm);
		}
	}

	public string SeCancelAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SeCancel);
		}
	}

	public string SeOKAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SeOK);
		}
	}

	public string SeTapAssetCode
	{
		get
		{
			return AssetCodeMap.AssetCode(AssetCodeKey.SeTap);
		}
	}
}
