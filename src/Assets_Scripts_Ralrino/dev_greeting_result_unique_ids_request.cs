/*
 * Describes a parameterless dev request for greeting result unique ids. It reads the reply into
 * DevGreetingResultUniqueIdsResponse.
 */
using System.Collections.Generic;

public class DevGreetingResultUniqueIdsRequest : ServerRequest {

    public DevGreetingResultUniqueIdsRequest() {
    }

    public override string RequestPath {
        get { return "/dev/greeting_result_unique_ids"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return null;
    }

    public override ServerResponse CreateResponse() {
        return new DevGreetingResultUniqueIdsResponse();
    }
}
