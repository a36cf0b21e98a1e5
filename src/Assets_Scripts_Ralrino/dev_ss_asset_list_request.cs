/*
 * Lists SS assets for one character by first name. The name is sent unchanged under the same
 * "character_first_name" key that the Live2D list request uses.
 */
using System.Collections.Generic;

public class DevSSAssetListRequest : ServerRequest {

    private class ValueKey {
        public static readonly string CharacterfirstName = "character_first_name";
    }

    private string characterFirstName;

    public DevSSAssetListRequest(string characterFirstName) {
        this.characterFirstName = characterFirstName;
    }

    public override string RequestPath {
        get { return "/dev/ss_asset_list"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return new Dictionary<string, object>(){
            {ValueKey.CharacterfirstName, this.characterFirstName}
        };
    }

    public override ServerResponse CreateResponse() {
        return new DevSSAssetListResponse();
    }
}
