/*
 * POSTs the timezone string to /user/timezone.mpac under the key timezone and expects a
 * TimezoneUpdateResponse.
 */
using System.Collections.Generic;

public class TimezoneUpdateRequest : ServerRequest
{
  private string timezone;
  
  public TimezoneUpdateRequest(string timezone)
  {
    // Stored unchanged; a null timezone is still added to the query as a null value.
    this.timezone = timezone;
  }
  
  public override MethodType MethodType
  {
    get
    {
      return MethodType.POST;
    }
  }

  public override string RequestPath
  {
    get
    {
      // Unlike the other paths here, this one carries a .mpac extension.
      return "/user/timezone.mpac";
    }
  }

  public override Dictionary<string, object> CreateQueryDictionary()
  {
    return new Dictionary<string, object>
    {
      { ValueKey.Timezone, timezone },
    };
  }

  public override ServerResponse CreateResponse()
  {
    return new TimezoneUpdateResponse();
  }
  
  private class ValueKey
  {
    public static readonly string Timezone = "timezone";
  }
}
