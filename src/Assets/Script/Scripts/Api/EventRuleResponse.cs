/*
 * Reads the event rule reply, keeping only the list of image asset codes read as strings.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class EventRuleResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string ImageAssetCodes = "image_asset_codes";
	}

	public List<string> ImageAssetCodes { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		ImageAssetCodes = dictionary.List<string>(ValueKey.ImageAssetCodes);
	}
}
