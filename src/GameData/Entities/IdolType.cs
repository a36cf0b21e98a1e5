/// <summary>
/// アイドルの属性（カード・ライブ・レッスンの種別）
/// サーバーからは idol_type_id として数値で届く
/// </summary>
public enum IdolType
{
    None  = 0,
    Dance = 1,
    Vocal = 2,
    Perf  = 3,
}
