/*
 * POSTs to /teams with no parameters and parses the reply as a TeamCreateResponse. TeamListRequest
 * uses the same path without the POST override.
 */
using System.Collections.Generic;

public class TeamCreateRequest : ServerRequest {
  public TeamCreateRequest() {
  }

  public override string RequestPath {
    get {
      return "/teams";
    }
  }

  public override MethodType MethodType {
    get {
      return MethodType.POST;
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    return null;
  }

  public override ServerResponse CreateResponse() {
    return new TeamCreateResponse();
  }

  private class ValueKey {
  }
}
