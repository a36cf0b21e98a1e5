/*
 * POSTs a join request for one team to /team/members/join_request and parses the reply as a
 * TeamMemberJoinResponse.
 */
using System.Collections.Generic;

public class TeamMemberJoinRequest : ServerRequest {
  private int teamId;

  public TeamMemberJoinRequest(int teamId) {
    this.teamId = teamId;
  }

  public override string RequestPath {
    get {
      return "/team/members/join_request";
    }
  }

  public override MethodType MethodType {
    get {
      return MethodType.POST;
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // The team id is the only parameter and is sent as text, so 5 becomes "5".
    return new Dictionary<string, object>() {
      {
        ValueKey.TeamId, teamId.ToString()
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamMemberJoinResponse();
  }

  private class ValueKey {
    public static readonly string TeamId = "team_id";
  }
}
