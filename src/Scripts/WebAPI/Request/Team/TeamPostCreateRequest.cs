/*
 * POSTs a post text for one team to /team/posts and parses the reply as a TeamPostCreateResponse.
 * TeamPostListRequest reads from the same path.
 */
using System.Collections.Generic;

public class TeamPostCreateRequest : ServerRequest {
  private int teamId;
  private string postText;

  public TeamPostCreateRequest(int teamId, string postText) {
    this.teamId = teamId;
    this.postText = postText;
  }

  public override string RequestPath {
    get {
      return "/team/posts";
    }
  }

  public override MethodType MethodType {
    get {
      return MethodType.POST;
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // teamId is sent as text, while postText is passed through unchanged, so a null text stays a
    // null value.
    return new Dictionary<string, object>() {
      {
        ValueKey.TeamId, teamId.ToString()
      },
      {
        ValueKey.PostText, postText
      },
    };
  }

  public override ServerResponse CreateResponse() {
    return new TeamPostCreateResponse();
  }

  private class ValueKey {
    public static readonly string TeamId = "team_id";
    public static readonly string PostText = "post_text";
  }
}
