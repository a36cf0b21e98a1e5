/*
 * Requests a dev greeting result by its unique id string, passed unchanged. The reply is read into
 * GreetingStartResponse rather than a type of its own.
 */
using System.Collections.Generic;

public class DevGreetingResultRequest : ServerRequest {

    private class ValueKey {
        public static readonly string UniqueId = "unique_id";
    }

    /// <summary>
    /// A string id rather than an int, so it is sent as given with no conversion.
    /// </summary>
    private string uniqueId;

    public DevGreetingResultRequest(string uniqueId) {
        this.uniqueId = uniqueId;
    }

    public override string RequestPath {
        get { return "/dev/greeting_result"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
        return new Dictionary<string, object>(){
            {ValueKey.UniqueId, this.uniqueId}
        };
    }

    public override ServerResponse CreateResponse() {
		return new GreetingStartResponse ();
	}
}
