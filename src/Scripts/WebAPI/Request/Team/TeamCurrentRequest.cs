/*
 * Requests /myteam without parameters and parses the reply into a TeamCurrentResponse.
 */
using System.Collections.Generic;

public class TeamCurrentRequest : ServerRequest {
  public TeamCurrentRequest() {
  }

  public override string RequestPath {
    get {
      return "/myteam";
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    return null;
  }

  public override ServerResponse CreateResponse() {
    return new TeamCurrentResponse();
  }

  private class ValueKey {
  }
}
