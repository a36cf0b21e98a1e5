/*
 * Player summary read from a dictionary: a string user id and two integer ids.
 */
using System.Collections;
using GameKit;

public class PlayerSummary : IEntity
{
    #region Property
    public string UserId { get; private set; }
    public int BattleId { get; private set; }
    public int RankTypeId { get; private set; }
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary)
    {
        UserId = dictionary.Value<string>(ValueKey.UserId);
        BattleId = dictionary.Value<int>(ValueKey.BattleId);
        RankTypeId = dictionary.Value<int>(ValueKey.RankTypeId);
    }
    #endregion

    #region Inner classes
    private class ValueKey
    {
        public static readonly string UserId = "user_id";
        /// <summary>
        /// BattleId is read from this key, whose name differs from the property's, so renaming
        /// either side needs care.
        /// </summary>
        public static readonly string BattleId = "drefes_id";
        public static readonly string RankTypeId = "rank_type_id";
    }
    #endregion
}
