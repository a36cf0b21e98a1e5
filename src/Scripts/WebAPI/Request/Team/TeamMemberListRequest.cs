/*
 * Lists one team's members by requesting /team/members with the team id as a query value and
 * parses the reply into a TeamMemberListResponse.
 */
using System.Collections.Generic;

public class TeamMemberListRequest : ServerRequest {
  private int teamId;

  public TeamMemberListRequest(int teamId) {
    this.teamId = teamId;
  }

  public override string RequestPath {
    get {
      return "/team/members";
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // The team id is sent as text, so team 8 sends team_id "8".
    return new Dictionary<string, object>() {
      {
        ValueKey.TeamId, teamId.ToString()
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamMemberListResponse();
  }

  private class ValueKey {
    public static readonly string TeamId = "team_id";
  }
}
