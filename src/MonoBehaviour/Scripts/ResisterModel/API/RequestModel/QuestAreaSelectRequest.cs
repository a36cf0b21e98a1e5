/*
 * Posts the choice of a quest area for a given day and pairs the call with a
 * QuestAreaSelectResponse. The area goes in the path and the day in the query.
 */
using System.Collections.Generic;

public class QuestAreaSelectRequest : ServerRequest
{
    private int areaId;
    private int day;

    public QuestAreaSelectRequest(int areaId, int day)
    {
        this.areaId = areaId;
        this.day = day;
    }

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// For example, area 5 gives "/quest/areas/5/select". The area id is not repeated in the query.
    /// </summary>
    public override string RequestPath => string.Format("/quest/areas/{0}/select", (object) this.areaId.ToString ());

    /// <summary>
    /// The day is the only query value and is sent as a boxed int, not a string.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>
    {
        {
            QuestAreaSelectRequest.ValueKey.Day,
            (object) this.day
        }
    };

    public override ServerResponse CreateResponse() => new QuestAreaSelectResponse();

    private class ValueKey
    {
        public static readonly string AreaId = "area_id";
        public static readonly string Day = "day";
    }
}
