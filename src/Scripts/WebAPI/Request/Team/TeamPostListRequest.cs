/*
 * Requests one team's posts from /team/posts and parses the reply as a TeamPostListResponse. The
 * team id is always sent, and Page and PerPage are added only when set.
 */
using System.Collections.Generic;

public class TeamPostListRequest : ServerRequest {
  private int teamId;
  /// <summary>
  /// These are public fields rather than properties. Set them before CreateQueryDictionary runs.
  /// </summary>
  public int? Page;
  public int? PerPage;

  public TeamPostListRequest(int teamId) {
    this.teamId = teamId;
  }

  public override string RequestPath {
    get {
      return "/team/posts";
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // The method never returns null, because team_id is always present.
    Dictionary<string, object> queryDictionary = new Dictionary<string, object>();

    queryDictionary.Add(ValueKey.TeamId, teamId.ToString());
    if (null != Page) {
      // Page is sent as text, so Page 3 gives "3".
      queryDictionary.Add(ValueKey.Page, Page.Value.ToString());
    }

    if (null != PerPage) {
      queryDictionary.Add(ValueKey.PerPage, PerPage.Value.ToString());
    }

    return queryDictionary;
  }

  public override ServerResponse CreateResponse() {
    return new TeamPostListResponse();
  }

  private class ValueKey {
    public static readonly string TeamId = "team_id";
    public static readonly string Page = "page";
    public static readonly string PerPage = "per_page";
  }
}
