/*
 * Posts to /team/members/{id}/reject with no query parameters; TeamMemberRejectResponse reads the
 * reply. The path uses singular team, unlike /teams/{id}.
 */
using System.Collections.Generic;

public class TeamMemberRejectRequest : ServerRequest {
  private int id;

  public TeamMemberRejectRequest(int id) {
    this.id = id;
  }

  public override string RequestPath {
    get {
      return string.Format("/team/members/{0}/reject", id.ToString());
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
    return new TeamMemberRejectResponse();
  }
}
