/*
 * Builds the team search for /teams and parses the reply as a TeamListResponse. Six filters plus
 * Page and PerPage are all optional properties, and each one is sent only when set. Callers assign
 * the properties they need before CreateQueryDictionary runs, since it reads them at that point.
 */
using System.Collections.Generic;

public class TeamListRequest : ServerRequest {
  public TeamListRequest() {
  }

  public override string RequestPath {
    get {
      return "/teams";
    }
  }

  public string Name {
    get;
    set;
  }

  public int? DemandLevelTypeId {
    get;
    set;
  }

  public int? PlayFrequencyTypeId {
    get;
    set;
  }

  public int? AtmosphereTypeId {
    get;
    set;
  }

  public int? AdmitTypeId {
    get;
    set;
  }

  public int? ForumPubicTypeId {
    get;
    set;
  }

  public int? Page {
    get;
    set;
  }

  public int? PerPage {
    get;
    set;
  }

  public override Dictionary<string, object> CreateQueryDictionary() {
    // If all eight properties are null, the method returns null rather than an empty dictionary. A
    // single set property is enough to build the dictionary.
    if (null != Name || null != DemandLevelTypeId || null != PlayFrequencyTypeId || null != AtmosphereTypeId || null != AdmitTypeId || null != ForumPubicTypeId || null != Page || null != PerPage) {
      // use parameter
      Dictionary<string, object> parameter = new Dictionary<string, object>();
      if (null != Name) {
        // Name is the only string filter and is added unchanged. An empty string is still
        // non-null, so it is sent.
        parameter.Add(ValueKey.Name, Name);
      }

      if (null != DemandLevelTypeId) {
        // Numeric filters are sent as text, so DemandLevelTypeId 2 becomes "2".
        parameter.Add(ValueKey.DemandLevelTypeId, DemandLevelTypeId.Value.ToString());
      }

      if (null != PlayFrequencyTypeId) {
        parameter.Add(ValueKey.PlayFrequencyTypeId, PlayFrequencyTypeId.Value.ToString());
      }

      if (null != AtmosphereTypeId) {
        parameter.Add(ValueKey.AtmosphereTypeId, AtmosphereTypeId.Value.ToString());
      }

      if (null != AdmitTypeId) {
        parameter.Add(ValueKey.AdmitTypeId, AdmitTypeId.Value.ToString());
      }

      if (null != ForumPubicTypeId) {
        // ToString on the nullable itself gives the same text as on its Value, because the value
        // is known to be non-null inside this branch.
        parameter.Add(ValueKey.ForumPubicTypeId, ForumPubicTypeId.ToString());
      }

      if (null != Page) {
        // Page and PerPage are converted the same way, so Page 2 with PerPage 20 sends "2" and
        // "20".
        parameter.Add(ValueKey.Page, Page.Value.ToString());
      }

      if (null != PerPage) {
        parameter.Add(ValueKey.PerPage, PerPage.Value.ToString());
      }

      return parameter;
    } else {
      // no parameter
      return null;
    }
  }

  public override ServerResponse CreateResponse() {
    return new TeamListResponse();
  }

  private class ValueKey {
    public static readonly string Name = "name";
    public static readonly string DemandLevelTypeId = "demand_level_type_id";
    public static readonly string PlayFrequencyTypeId = "play_frequency_type_id";
    public static readonly string AtmosphereTypeId = "atmosphere_type_id";
    public static readonly string AdmitTypeId = "admit_type_id";
    public static readonly string ForumPubicTypeId = "forum_pubic_type_id";
    public static readonly string Page = "page";
    public static readonly string PerPage = "per_page";
  }
}
