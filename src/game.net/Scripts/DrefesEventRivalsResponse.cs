/*
 * Parses the rival list for a Drefes event. It holds the event, the player's record, the rival
 * records, the player's unit, the remaining free battle count and two float matching score rates.
 * After reading those, AfterInitialize builds a list of asset codes from the player's unit and the
 * rivals' units and assigns it to the inherited LazyAssetCodes. Building that list reads Unit and
 * RivalDrefesEventUsers, so the key reads must come first.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventRivalsResponse
public class DrefesEventRivalsResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string RivalDrefesEventUsers = "rival_drefes_event_users";
        public static readonly string Unit = "unit";
        public static readonly string RemainingFreeBattleCount = "remaining_free_battle_count";
        public static readonly string StrongUserMatchingScoreRate = "strong_user_matching_score_rate";
        public static readonly string WeakUserMatchingScoreRate = "weak_user_matching_score_rate";
    }

    public DrefesEventRivalsResponse() { }

    public DrefesEvent DrefesEvent { get; private set; }
    public DrefesEventUser DrefesEventUser { get; private set; }
    public List<DrefesEventUser> RivalDrefesEventUsers { get; private set; }
    public Unit Unit { get; private set; }
    public int RemainingFreeBattleCount { get; private set; }
    public float StrongUserMatchingScoreRate { get; private set; }
    public float WeakUserMatchingScoreRate { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        RivalDrefesEventUsers = dictionary.ConvertToEntityList<DrefesEventUser>(ValueKey.RivalDrefesEventUsers);
        Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
        RemainingFreeBattleCount = dictionary.Value<int>(ValueKey.RemainingFreeBattleCount);
        StrongUserMatchingScoreRate = dictionary.Value<float>(ValueKey.StrongUserMatchingScoreRate);
        WeakUserMatchingScoreRate = dictionary.Value<float>(ValueKey.WeakUserMatchingScoreRate);

        // With no player unit or no card list, LazyAssetCodes becomes an empty list and the rival
        // units are not looked at at all.
        if (Unit == null || Unit.UserCards == null)
        {
            LazyAssetCodes = new List<string>();
        }
        else
        {
            var assetCodes = new List<string>();
            // The player's own card icon codes go in first, in card order, with null slots
            // skipped; no duplicate check is made here, so two own cards with the same icon give
            // two entries.
            foreach (var card in Unit.UserCards)
            {
                if (card == null)continue;
                assetCodes.Add(card.IconAssetCode);
            }

            // A rival card's icon code is added only when it is not already listed, so a code
            // shared with the player's cards or an earlier rival appears once.
            foreach (var rival in RivalDrefesEventUsers)
            {
                foreach (var card in rival.Unit.UserCards)
                {
                    if (card == null)continue;
                    if (!assetCodes.Contains(card.IconAssetCode)) assetCodes.Add(card.IconAssetCode);
                }

                // A rival leader's mini-character code is added only when it is not already
                // listed, the player has a leader card, and the player's leader uses a different
                // code; with no player leader, rival leader codes are skipped. Example: own icons
                // A, B; rival icons B, C; rival leader M; own leader N gives A, B, C, M, but with
                // own leader M it gives A, B, C.
                if (rival.Unit.LeaderUserCard != null)
                {
                    if (!assetCodes.Contains(rival.Unit.LeaderUserCard.MiniCharacterAssetCode))
                    {
                        if (Unit.LeaderUserCard != null && Unit.LeaderUserCard.MiniCharacterAssetCode != rival.Unit.LeaderUserCard.MiniCharacterAssetCode) assetCodes.Add(rival.Unit.LeaderUserCard.MiniCharacterAssetCode);
                    }
                }

            }
            // The player's codes come first, then each rival's additions in rival order.
            LazyAssetCodes = assetCodes;
        }
    }
}
