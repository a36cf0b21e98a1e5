/*
 * Holds one live stage entry: its area id, character id, unlock flag and asset code. Initialize
 * copies them from a keyed dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;


public class YowapedaLiveStageInfo : IEntity
{

	public int AreaId { get; set; }
	public int CharacterId { get; set; }
	public bool Unlocked { get; set; }
	public string AssetCode { get; set; }

	/// <summary>
	/// Each property is read under its own ValueKey key. The four reads do not depend on each
	/// other, so their order does not matter.
	/// </summary>
	public void Initialize(IDictionary dictionary)
	{
		this.AreaId = dictionary.Value<int>(ValueKey.AreaId);
		this.CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
		this.Unlocked = dictionary.Value<bool>(ValueKey.Unlocked);
		this.AssetCode = dictionary.Value<string>(ValueKey.AssetCode);
	}

	protected class ValueKey
	{
		public static readonly string AreaId = "area_id";
		public static readonly string CharacterId = "character_id";
		public static readonly string Unlocked = "unlocked";
		public static readonly string AssetCode = "asset_code";
	}
}
