/*
 * Parses the top screen reply of a special story campaign: the campaign name and its background
 * and BGM asset codes. It reads the same three keys as the list reply but no story data.
 */
using System.Collections.Generic;
using GameKit;


public class SpecialStoryTopResponse : ServerResponse {
	public SpecialStoryTopResponse() {

	}

	public string CampaignName { get; private set; }

	public string BackgroundAssetCode { get; private set; }
	public string BgmAssetCode { get; private set; }

	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		this.CampaignName = dictionary.Value<string>(ValueKey.CampaignName);

		this.BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
	}

	private class ValueKey {
		public static readonly string CampaignName = "campaign_name";
		public static readonly string BackgroundAssetCode = "background_asset_code";
		public static readonly string BgmAssetCode = "bgm_asset_code";
	}
}
