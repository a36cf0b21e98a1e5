/*
 * Carries the outcome of one battle turn for both the player and the rival: points per IdolType,
 * the cards, the win flag, the turn count and the bonus idol type. Totals are summed from the maps
 * on each call rather than stored.
 */
using System.Collections.Generic;

/// <summary>
/// バトル中の一回の結果に関するクラス
/// </summary>
public class BattleTurnResult
{
    /// <summary>
    /// 各アイドルごとのポイントマップ
    /// プレイヤーのポイント
    /// </summary>
    public Dictionary<IdolType, int> PointMap { get; set; }

    /// <summary>
    /// Rival counterpart of PointMap. Both maps start empty, so both totals are 0 until the maps
    /// are filled.
    /// </summary>
    public Dictionary<IdolType, int> RivalPointMap { get; set; }

    /// <summary>
    /// プレイヤーの勝利かどうか
    /// </summary>
    public bool Win { get; set; }

    /// <summary>
    /// プレイヤー側のカードの情報
    /// </summary>
    public UserCard UserCard { get; set; }

    public UserCard RivalUserCard { get; set; }

    /// <summary>
    /// ターン数
    /// </summary>
    public int TurnCount { get; set; }

    /// <summary>
    /// ボーナスを獲得できるアイドルのタイプ
    /// </summary>
    public IdolType BonusIdolType { get; set; }

    public BattleTurnResult()
    {
        PointMap        = new Dictionary<IdolType, int>();
        RivalPointMap   = new Dictionary<IdolType, int>();
    }

    /// <summary>
    /// プレイヤーのポイントの合計を返却
    /// </summary>
    public int TotalPoint()
    {
        int total = 0;
        foreach(var point in PointMap)
        {
            // Plain int sum over all entries; for example, values 30 and 20 give 50. Setting the
            // map to null makes this throw.
            total += point.Value;
        }

        return total;
    }

    public int TotalRivalPoint()
    {
        int total = 0;
        foreach(var point in RivalPointMap)
        {
            total += point.Value;
        }

        return total;
    }
}
