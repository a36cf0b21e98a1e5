/*
 * Collects the asset code strings listed under "asset_codes" in a server reply. The list is filled
 * by AfterInitialize and cannot be replaced from outside.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevLive2DAssetListResponse
public class DevLive2DAssetListResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string AssetCodes = "asset_codes";
    }

    public DevLive2DAssetListResponse() { }

    public List<string> AssetCodes { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        AssetCodes = dictionary.List<string>(ValueKey.AssetCodes);
    }
}
