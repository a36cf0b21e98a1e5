/*
 * Saves a drefes unit as a POST to the same path the unit list request reads. It sends the unit
 * type as an int and the card id list under the array-style key card_ids[]. The name is added only
 * when it is not null.
 */
using System.Collections.Generic;

public class DrefesUnitUpdateRequest : ServerRequest
{
    private int unitTypeId = 0;
    private List<int> cardIds;
    private string unitName;
    public DrefesUnitUpdateRequest(Unit.UnitType unitType, string unitName, List<int> cardIds)
    {
        this.unitTypeId = (int)unitType;
        // The list is kept by reference, so changes the caller makes before CreateQueryDictionary
        // runs show up in the parameters.
        this.cardIds = cardIds;
        this.unitName = unitName;
    }
    public override string RequestPath
    {
        get
        {
            return "/drefes/units";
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
        public static readonly string Name = "name";
        public static readonly string CardIds = "card_ids[]";
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var dictionary = new Dictionary<string, object>();
        dictionary.Add(ValueKey.UnitTypeId, this.unitTypeId);
        dictionary.Add(ValueKey.CardIds, this.cardIds);
        if (this.unitName != null)
        {
            dictionary.Add(ValueKey.Name, this.unitName);
        }
        return dictionary;
    }
    public override ServerResponse CreateResponse()
    {
        return new DrefesUnitUpdateResponse();
    }
}
