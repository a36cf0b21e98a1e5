/*
 * Claims the distance bonus for one point value by POST to a fixed path. The point value is
 * converted to a string before sending, so a point of 500 travels as "500" under the "point" key.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaReceiveDistanceBonusRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string Point = "point";
    }

    /// <summary>
    /// Sent exactly as given; zero or negative values are not rejected here.
    /// </summary>
    int point;

    public CollaboEventYowapedaReceiveDistanceBonusRequest(int point)
    {
        this.point = point;
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/receive_distance_bonus";
        }
    }

    public override MethodType MethodType
    {
        get
        {
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            { ValueKey.Point, point.ToString() }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaReceiveDistanceBonusResponse();
    }
}
