/*
 * Requests /teams/new without parameters and parses the reply as a TeamDetailResponse, the same
 * response type the name and introduction updates use.
 */
using System.Collections.Generic;

public class TeamNewRequest : ServerRequest {
  public TeamNewRequest() {
  }

  public override string RequestPath {
    get {
      return "/teams/new";
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    return null;
  }

  public override ServerResponse CreateResponse() {
    return new TeamDetailResponse();
  }

  private class ValueKey {
  }
}
