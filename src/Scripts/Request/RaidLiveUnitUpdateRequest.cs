/*
 * POST request that saves a raid live unit: it sends the idol type and unit type as integer
 * strings and the chosen card ids as one list under card_ids[], and parses the reply as
 * RaidLiveUnitUpdateAllResponse.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class RaidLiveUnitUpdateRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
        public static readonly string IdolTypeId = "idol_type_id";
        public static readonly string TypeId = "type_id";
        public static readonly string CardIds = "card_ids[]";
    }
    #endregion

    private int idolTypeId;

    private int typeId;

    private List<int> cardIds;

    public RaidLiveUnitUpdateRequest(IdolType idolType, Unit.UnitType unitType, List<int> cardIds)
    {
        // Enum values are converted to their underlying ints here, so the request sends numbers,
        // not names.
        this.idolTypeId = (int)idolType;
        this.typeId = (int)unitType;
        // The list is kept by reference, so edits to it before the dictionary is built change what
        // is sent.
        this.cardIds = cardIds;
    }

    public override string RequestPath
    {
        get
        {
            return "/raid_live/units";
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
        var dictionary = new Dictionary<string, object>();
        dictionary.Add(ValueKey.IdolTypeId, idolTypeId.ToString());
        dictionary.Add(ValueKey.TypeId, typeId.ToString());
        dictionary.Add(ValueKey.CardIds, cardIds);
        return dictionary;
    }

    public override ServerResponse CreateResponse()
    {
        return new RaidLiveUnitUpdateAllResponse();
    }
}
