/*
 * Posts to /team/members/{id}/accept with no query parameters; TeamMemberAcceptResponse reads the
 * reply. The path uses singular team, unlike /teams/{id}.
 */
using System.Collections.Generic;

public class TeamMemberAcceptRequest : ServerRequest {
  private int id;

  public TeamMemberAcceptRequest(int id) {
    this.id = id;
  }

  public override string RequestPath {
    get {
      return string.Format("/team/members/{0}/accept", id.ToString());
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
    return new TeamMemberAcceptResponse();
  }
}
