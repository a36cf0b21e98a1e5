/*
 * Gacha id values shared as compile-time constants; the class holds no state.
 */
using UnityEngine;
using GameKit;

public class GachaConstants
{
    public const int ProducePointGachaId = 1;
    public const int HighProducePointGachaId = 3;
    public const int CoinGachaId = 2;
    public const int SpecialGachaId = 4;

    public GachaConstants()
    {
    }
}
