/*
 * Parses the player's Drefes event battle history and their leader card. AfterInitialize converts
 * the history array into a list of DrefesEventBattleHistory entities and reads "leader_user_card"
 * as a single UserCard. Neither value depends on the other.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventHistoriesResponse
public class DrefesEventHistoriesResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEventBattleHistories = "drefes_event_battle_histories";
        public static readonly string LeaderUserCard = "leader_user_card";
    }

    public DrefesEventHistoriesResponse() { }

    public List<DrefesEventBattleHistory> DrefesEventBattleHistories { get; private set; }
    public UserCard LeaderUserCard { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEventBattleHistories = dictionary.ConvertToEntityList<DrefesEventBattleHistory>(ValueKey.DrefesEventBattleHistories);
        LeaderUserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.LeaderUserCard);
    }
}
