/// <summary>
/// ガチャ演出の種類
/// 値が大きいほど豪華な演出 (Free より大きければ有償の演出)
/// </summary>
public enum GachaAnimationType
{
    Free,
    Normal,
    Paid,
    PaidOver4,
    PaidSpecial,
    Special,
}
