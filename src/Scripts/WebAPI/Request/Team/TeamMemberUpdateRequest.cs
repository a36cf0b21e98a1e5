/*
 * POSTs to /team/members/{id} with a team id, a member id and a type id, and parses the reply as a
 * TeamMemberUpdateResponse.
 */
using System.Collections.Generic;

public class TeamMemberUpdateRequest : ServerRequest {
  private int teamId;
  private int id;
  private int typeId;

  public TeamMemberUpdateRequest(int teamId, int id, int typeId) {
    this.teamId = teamId;
    this.id = id;
    this.typeId = typeId;
  }

  public override string RequestPath {
    get {
      // The member id is sent twice: once in this path and again as the id entry of the
      // dictionary.
      return string.Format("/team/members/{0}", id.ToString());
    }
  }

  public override MethodType MethodType {
    get {
      return MethodType.POST;
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // All three ints become text, so teamId 4, id 12 and typeId 2 give "4", "12" and "2".
    return new Dictionary<string, object>() {
      {
        ValueKey.TeamId, teamId.ToString()
      },
      {
        ValueKey.Id, id.ToString()
      },
      {
        ValueKey.TypeId, typeId.ToString()
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamMemberUpdateResponse();
  }

  private class ValueKey {
    public static readonly string TeamId = "team_id";
    public static readonly string Id = "id";
    public static readonly string TypeId = "type_id";
  }
}
