/*
 * Reads the "asset_codes" array of a server reply into a string list. The key matches the one used
 * by the Live2D asset list reply, but the two are read separately.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevSSAssetListResponse
public class DevSSAssetListResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string AssetCodes = "asset_codes";
    }

    public DevSSAssetListResponse() { }

    public List<string> AssetCodes { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        AssetCodes = dictionary.List<string>(ValueKey.AssetCodes);
    }
}
