/*
 * Reads an anniversary bonus claim result from the response dictionary: the anniversary, the
 * user's anniversary state and the granted presents. The presents list comes from the "bonuses"
 * key rather than a key named after its property, and nothing is derived from the three values.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class AnniversaryReceiveBonusResponse : ServerResponse
{
    public Anniversary Anniversary { get; private set; }
    public AnniversaryUser AnniversaryUser { get; private set; }
    public List<AnniversaryPresent> AnniversaryPresents { get; private set; }

    class ValueKey
    {
        public static readonly string Anniversary = "anniversary";
        public static readonly string AnniversaryUser = "anniversary_user";
        public static readonly string Bonuses = "bonuses";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Anniversary = dictionary.ConvertToEntity<Anniversary>(ValueKey.Anniversary);
        AnniversaryUser = dictionary.ConvertToEntity<AnniversaryUser>(ValueKey.AnniversaryUser);
        AnniversaryPresents = dictionary.ConvertToEntityList<AnniversaryPresent>(ValueKey.Bonuses);
    }
}
