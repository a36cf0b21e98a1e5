/*
 * POSTs to /team/members/{teamId}/leave with no parameters and parses the reply as a
 * TeamMemberLeaveResponse.
 */
using System.Collections.Generic;

public class TeamMemberLeaveRequest : ServerRequest {
  private int teamId;

  /// <summary>
  /// With this constructor teamId stays 0, so the path becomes "/team/members/0/leave".
  /// </summary>
  public TeamMemberLeaveRequest() {
  }

  public TeamMemberLeaveRequest(int teamId) {
    this.teamId = teamId;
  }

  public override string RequestPath {
    get {
      return "/team/members/" + teamId + "/leave";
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
    return new TeamMemberLeaveResponse();
  }

  private class ValueKey {
  }
}
