/*
 * Reads a gacha group response into the group itself, its list of gachas and the list of gacha
 * histories, each converted from its own key of the response dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// ガチャグループの情報を取得するAPIのレスポンス用API
/// </summary>
public class GachaGroupDetailResponse : ServerResponse
{
    /// <summary>
    /// Unlike most responses here, these properties have public setters, so callers can replace
    /// them after initialization.
    /// </summary>
    public GachaGroup GachaGroup { get; set; }
    public List<Gacha> Gachas { get; set; }
    public List<GachaHistory> GachaHistories { get; set; }
    
    class ValueKey
    {
        public static readonly string GachaGroup = "gacha_group";
        public static readonly string Gachas = "gachas";
        public static readonly string GachaHistories = "gacha_histories";
    }
    
    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // ガチャグループ情報の取得
        GachaGroup = dictionary.ConvertToEntity<GachaGroup>(ValueKey.GachaGroup);
        // ガチャ情報一覧の取得
        Gachas= dictionary.ConvertToEntityList<Gacha>(ValueKey.Gachas);
        // ガチャ履歴一覧の取得
        GachaHistories = dictionary.ConvertToEntityList<GachaHistory>(ValueKey.GachaHistories);
    }
}
