/// <summary>
/// カードの絞り込み条件などで利用する固定値を定義する
/// </summary>
public class CardConstants
{
    /// <summary>
    /// GetCardsで取得する件数の上限
    /// </summary>
    public static readonly int MaxCardsCountPerCard = 10;
}
