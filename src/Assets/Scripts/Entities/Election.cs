/*
 * Adds election data on top of ElectionBase. AfterInitialize reads whether the middle result has
 * been published and the list of rule image asset codes. Type and the background asset code are
 * worked out on each access from TypeId and AssetCodeMap.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class Election : ElectionBase
{
	public enum ElectionType {
		/// <summary>
		/// Bgm follows as 2; any other TypeId casts to an unnamed member.
		/// </summary>
		Character = 1,
		Bgm
	}
	public ElectionType Type { get { return (ElectionType)TypeId; } }
	public string ElectionBackgroundTextureAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.ElectionBackground); } }

	public bool MiddleResultPublished { get; set; }
	public List<string> RuleImageAssetCodes { get; set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		MiddleResultPublished = dictionary.Value<bool>(ValueKey.MiddleResultPublished);
		RuleImageAssetCodes = dictionary.List<string>(ValueKey.RuleImageAssetCodes);
	}

	private class ValueKey
	{
		public static readonly string MiddleResultPublished = "middle_result_published?";
		public static readonly string RuleImageAssetCodes = "rule_image_asset_codes";
	}

	private class AssetCodeKey
	{
		public static readonly string ElectionBackground = "election_background";
	}
}
