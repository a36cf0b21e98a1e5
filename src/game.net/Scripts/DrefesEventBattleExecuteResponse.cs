/*
 * Parses the reply sent when a Drefes event battle starts. It holds the event, the player's event
 * record, the player's unit, the rival's event record, the idol types with an advantage, and the
 * indexes of the rival's cards. AfterInitialize converts each keyed entry in turn, and every
 * property has a private setter. No value here is derived from another.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventBattleExecuteResponse
public class DrefesEventBattleExecuteResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string Unit = "unit";
        public static readonly string RivalDrefesEventUser = "rival_drefes_event_user";
        public static readonly string AdvantageTypeIds = "advantage_type_ids";
        public static readonly string RivalUserCardsIndexes = "rival_user_cards_indexes";
    }

    public DrefesEventBattleExecuteResponse() { }

    public DrefesEvent DrefesEvent { get; private set; }
    public DrefesEventUser DrefesEventUser { get; private set; }
    public Unit Unit { get; private set; }
    public DrefesEventUser RivalDrefesEventUser { get; private set; }
    public List<IdolType> AdvantageIdolTypes { get; private set; }
    public List<int> RivalUserCardsIndexes { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
        // The rival is read as the same DrefesEventUser type as the player, only under its own
        // key.
        RivalDrefesEventUser =
            dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.RivalDrefesEventUser);
        // The property is named AdvantageIdolTypes, but the wire key is "advantage_type_ids"; each
        // listed value is read straight into an IdolType.
        AdvantageIdolTypes = dictionary.List<IdolType>(ValueKey.AdvantageTypeIds);
        RivalUserCardsIndexes = dictionary.List<int>(ValueKey.RivalUserCardsIndexes);
    }
}
