/*
 * Joins a drefes event as a POST. The event id is formatted into the path, and the chosen grade id
 * goes into the parameters as an int. The reply is handed to an EmptyResponse instance.
 */
using System;
using System.Collections.Generic;

public class DrefesEventJoinRequest : ServerRequest
{
    int drefesEventId = 0;
    int drefesEventGradeId = 0;
    public DrefesEventJoinRequest(int drefesEventId, int drefesEventGradeId)
    {
        this.drefesEventId = drefesEventId;
        this.drefesEventGradeId = drefesEventGradeId;
    }
    public override MethodType MethodType { get { return MethodType.POST; } }
    public override string RequestPath
    {
        get { return String.Format("/drefes/events/{0}/join", drefesEventId); }
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            {ValueKey.DrefesEventGradeId, this.drefesEventGradeId }
        };
    }
    public override ServerResponse CreateResponse()
    {
        return new EmptyResponse();
    }
    /// <summary>
    /// ValueKey is public here, unlike most of the request classes shown, so code outside this
    /// class can refer to the grade key name.
    /// </summary>
    public static class ValueKey
    {
        public static readonly string DrefesEventGradeId = "drefes_event_grade_id";
    }
}
