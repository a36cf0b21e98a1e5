/*
 * Adds a help URL, read in AfterInitialize, and a background asset code that is looked up in
 * AssetCodeMap on every get.
 */
using System.Collections;
using GameKit;

public class GachaGroup : GachaGroupBase
{
	public string HelpUrl { get; set; }
	public string BackgroundAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Background); } }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		HelpUrl = dictionary.Value<string>(ValueKey.HelpUrl);
	}

	private class AssetCodeKey
	{
		public static readonly string Background = "background";
	}

	private static class ValueKey
	{
		public static readonly string HelpUrl = "help_url";
	}
}
