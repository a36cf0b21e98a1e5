/*
 * Requests /teams/{id}/edit with the base class's method and no query parameters; TeamEditResponse
 * reads the reply.
 */
using System.Collections.Generic;

public class TeamEditRequest : ServerRequest {
  private int id;

  public TeamEditRequest(int id) {
    this.id = id;
  }

  public override string RequestPath {
    get {
      return string.Format("/teams/{0}/edit", id.ToString());
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    return null;
  }

  public override ServerResponse CreateResponse() {
    return new TeamEditResponse();
  }
}
