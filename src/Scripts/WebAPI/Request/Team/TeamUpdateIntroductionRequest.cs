/*
 * POSTs new introduction text for a team to /teams/{id}/update_introduction and parses the reply
 * as a TeamDetailResponse.
 */
using System.Collections.Generic;

public class TeamUpdateIntroductionRequest : ServerRequest {
  private int id;
  private string introduction;

  public TeamUpdateIntroductionRequest(int id, string introduction) {
    this.id = id;
    this.introduction = introduction;
  }

  public override string RequestPath {
    get {
      // The team id goes in the path, so id 9 gives "/teams/9/update_introduction".
      return string.Format("/teams/{0}/update_introduction", id.ToString());
    }
  }

  public override MethodType MethodType {
    get {
      return MethodType.POST;
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // The introduction is the only parameter and is sent unchanged, so a null value is stored as
    // null.
    return new Dictionary<string, object>() {
      {
        ValueKey.Introduction, introduction
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamDetailResponse();
  }

  private class ValueKey {
    public static readonly string Introduction = "introduction";
  }
}
