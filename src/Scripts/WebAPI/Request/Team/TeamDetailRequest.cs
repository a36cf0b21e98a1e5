/*
 * Requests one team by id at /teams/{id}, keeping the base class's method and sending no query;
 * TeamDetailResponse reads the reply.
 */
using System.Collections.Generic;

public class TeamDetailRequest : ServerRequest {
  private int id;

  public TeamDetailRequest(int id) {
    this.id = id;
  }

  public override string RequestPath {
    get {
      return string.Format("/teams/{0}", id.ToString());
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    return null;
  }

  public override ServerResponse CreateResponse() {
    return new TeamDetailResponse();
  }
}
