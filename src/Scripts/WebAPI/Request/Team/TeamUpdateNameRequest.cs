/*
 * POSTs a new name for a team to /teams/{id}/update_name and parses the reply as a
 * TeamDetailResponse, just like the introduction update.
 */
using System.Collections.Generic;

public class TeamUpdateNameRequest : ServerRequest {
  private int id;
  private string name;

  public TeamUpdateNameRequest(int id, string name) {
    this.id = id;
    this.name = name;
  }

  public override string RequestPath {
    get {
      // The team id goes in the path, so id 9 gives "/teams/9/update_name". The name itself
      // travels in the dictionary unchanged.
      return string.Format("/teams/{0}/update_name", id.ToString());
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
        ValueKey.Name, name
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamDetailResponse();
  }

  private class ValueKey {
    public static readonly string Name = "name";
  }
}
