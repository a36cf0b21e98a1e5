/*
 * Lists Live2D assets for one character by first name, sending the name unchanged as the only
 * parameter.
 */
using System.Collections.Generic;

public class DevLive2DAssetListRequest : ServerRequest {

    private class ValueKey {
        /// <summary>
        /// The member is spelled CharacterfirstName, but the key string is "character_first_name",
        /// the same key DevSSAssetListRequest sends.
        /// </summary>
        public static readonly string CharacterfirstName = "character_first_name";
    }

    private string characterFirstName;

    public DevLive2DAssetListRequest(string characterFirstName) {
        this.characterFirstName = characterFirstName;
    }

    public override string RequestPath {
        get { return "/dev/live2d_asset_list"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return new Dictionary<string, object>(){
            {ValueKey.CharacterfirstName, this.characterFirstName}
        };
    }

    public override ServerResponse CreateResponse() {
        return new DevLive2DAssetListResponse();
    }
}
