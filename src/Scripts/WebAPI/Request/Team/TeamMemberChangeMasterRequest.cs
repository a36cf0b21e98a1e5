/*
 * POSTs to /team/members/{id}/change_master with the team id as its only query value and parses
 * the reply as a TeamMemberChangeMasterResponse.
 */
using System.Collections.Generic;

public class TeamMemberChangeMasterRequest : ServerRequest {
  private int teamId;
  private int id;

  public TeamMemberChangeMasterRequest(int teamId, int id) {
    this.teamId = teamId;
    this.id = id;
  }

  public override string RequestPath {
    get {
      // The member id goes in the path, so id 12 gives "/team/members/12/change_master". teamId is
      // sent in the dictionary instead.
      return string.Format("/team/members/{0}/change_master", id.ToString());
    }
  }

  public override MethodType MethodType {
    get {
      return MethodType.POST;
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    return new Dictionary<string, object>() {
      {
        ValueKey.TeamId, teamId.ToString()
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamMemberChangeMasterResponse();
  }

  private class ValueKey {
    public static readonly string TeamId = "team_id";
  }
}
