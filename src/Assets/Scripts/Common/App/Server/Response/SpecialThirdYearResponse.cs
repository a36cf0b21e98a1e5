/*
 * Parses a special screen reply holding a header title, a login bonus id, a web button's title and
 * URL, and background and BGM asset codes, each read as a single value in AfterInitialize.
 */
using GameKit;

public class SpecialThirdYearResponse : ServerResponse {
	public SpecialThirdYearResponse() {

	}

	public string HeaderTitle { get; private set; }
	public int LoginBonusId { get; private set; }
	public string WebButtonTitle { get; private set; }
	/// <summary>
	/// The URL is stored exactly as received, with no format check here.
	/// </summary>
	public string WebButtonUrl { get; private set; }

	public string BackgroundAssetCode { get; private set; }
	public string BgmAssetCode { get; private set; }

	/// <summary>
	/// Every property is filled from its own key, with no lookups or derived values, so the read
	/// order has no effect on the result.
	/// </summary>
	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		this.HeaderTitle = dictionary.Value<string>(ValueKey.HeaderTitle);
		this.LoginBonusId = dictionary.Value<int>(ValueKey.LoginBonusId);
		this.WebButtonTitle = dictionary.Value<string>(ValueKey.WebButtonTitle);
		this.WebButtonUrl = dictionary.Value<string>(ValueKey.WebButtonUrl);
		this.BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
	}

	private class ValueKey {
		public static readonly string HeaderTitle = "header_title";
		public static readonly string LoginBonusId = "login_bonus_id";
		public static readonly string WebButtonTitle = "web_button_title";
		public static readonly string WebButtonUrl = "web_button_url";
		public static readonly string BackgroundAssetCode = "background_asset_code";
		public static readonly string BgmAssetCode = "bgm_asset_code";
	}
}
