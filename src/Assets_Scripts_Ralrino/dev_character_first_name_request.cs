/*
 * Describes a parameterless dev request to "/dev/character_first_names". It reads the reply into
 * DevCharacterFirstNameResponse.
 */
using System.Collections.Generic;

public class DevCharacterFirstNameRequest : ServerRequest {

    public DevCharacterFirstNameRequest() {
    }

    public override string RequestPath {
        get { return "/dev/character_first_names"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return null;
    }

    public override ServerResponse CreateResponse() {
        return new DevCharacterFirstNameResponse();
    }
}
