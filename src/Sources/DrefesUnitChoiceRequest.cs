/*
 * Chooses a drefes unit as a POST to a fixed path. It sends the unit type as its integer value
 * under type_id and hands the reply to an EmptyResponse.
 */
using System.Collections.Generic;

public class DrefesUnitChoiceRequest : ServerRequest
{
    private int unitTypeId = 0;
    public DrefesUnitChoiceRequest(Unit.UnitType unitType)
    {
        // The enum is stored as its underlying int, so the value sent depends on how Unit.UnitType
        // numbers its members.
        this.unitTypeId = (int)unitType;
    }
    public override string RequestPath
    {
        get
        {
            return "/drefes/units/choice";
        }
    }
    public override MethodType MethodType
    {
        get
        {
            return MethodType.POST;
        }
    }
    private class ValueKey
    {
        public static readonly string UnitTypeId = "type_id";
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>
        {
            {ValueKey.UnitTypeId, this.unitTypeId }
        };
    }
    public override ServerResponse CreateResponse()
    {
        return new EmptyResponse();
    }
}
