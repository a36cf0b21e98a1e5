/*
 * Quest category entity. Initialize copies the id, name, description, order and revival flag, and
 * stores a nested asset code map whose front and background entries the two texture getters
 * expose.
 */
using System.Collections.Generic;
using GameKit;

public class QuestCategory : IEntity
{
	// プロパティを追加・変更する際はValueKeyとInitializeにも追加してください。
	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		OrderNum = dictionary.Value<int>(ValueKey.OrderNum);
		// The input key includes a trailing question mark: "revival?".
		IsRevival = dictionary.Value<bool>(ValueKey.IsRevival);
		assetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
	}
	#endregion

	#region Enum
	/// <summary>
	/// Initialize does not read this enum; Normal is 1, so Weekday is 2 and Event is 3.
	/// </summary>
	public enum CategoryType
	{
		Normal = 1,
		Weekday,
		Event,
	}
	#endregion

	#region Value Key
	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string OrderNum = "order_num";
		public static readonly string IsRevival = "revival?";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string Front = "front";
		public static readonly string Background = "background";
	}
	#endregion

	public int Id
	{
		get;
		set;
	}
	public string Name
	{
		get;
		set;
	}
	public string Description
	{
		get;
		set;
	}
	public int OrderNum
	{
		get;
		set;
	}
	public bool IsRevival
	{
		get;
		set;
	}
	/// <summary>
	/// The setter is public, so callers can replace or clear the map; both getters below return
	/// null while it is null.
	/// </summary>
	public AssetCodeMap assetCodeMap
	{
		get;
		set;
	}
	public string FrontTextureAssetCode
	{
		get
		{
			if (assetCodeMap == null)
			{
				return null;
			}
			return assetCodeMap.AssetCode(ValueKey.Front);
		}
	}

	public string BackgroundTextureAssetCode
	{
		get
		{
			if (assetCodeMap == null)
			{
				return null;
			}
			return assetCodeMap.AssetCode(ValueKey.Background);
		}
	}
}
