/*
 * Reads the response for one gacha history by converting the entry under "gacha_history" into a
 * GachaHistory, exposed with a private setter.
 */
using System.Collections.Generic;

/// <summary>
/// 指定ガチャ履歴情報を取得するAPIのレスポンス用API
/// </summary>
public class GachaHistoryDetailResponse : ServerResponse
{
    public GachaHistory GachaHistory { get; private set; }
    
    private static class ValueKey
    {
        public static readonly string GachaHistory = "gacha_history";
    }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        GachaHistory = dictionary.ConvertToEntity<GachaHistory>(ValueKey.GachaHistory);
    }
}
