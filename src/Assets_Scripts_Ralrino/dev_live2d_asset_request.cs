/*
 * Fetches a single Live2D asset on the dev server by its asset code. The code string is sent
 * unchanged under "asset_code".
 */
using System.Collections.Generic;
	
public class DevLive2DAssetRequest : ServerRequest {
			
	private class ValueKey{
		public static readonly string AssetCode = "asset_code";
	}
				
	private string assetCode;
				
	public DevLive2DAssetRequest( string assetCode ){
		this.assetCode = assetCode;
	}
				
	public override string RequestPath {
		get { return "/dev/live2d_asset"; }
	}
				
	public override Dictionary<string,object> CreateQueryDictionary() {
		return new Dictionary<string, object>() {
			{ ValueKey.AssetCode, this.assetCode }
		};
	}
				
	public override ServerResponse CreateResponse() {
		return new DevLive2DAssetResponse();
	}
}
