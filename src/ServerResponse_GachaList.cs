/*
 * Reads the gacha list response into three lists, gachas, characters and gacha histories, each
 * converted from its own key. The properties have public setters.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ガチャ情報一覧を取得するAPIのレスポンス用API
/// </summary>
public class GachaListResponse : ServerResponse
{
    public List<Gacha> Gachas { get; set; }
    public List<Character> Characters { get; set; }
    public List<GachaHistory> GachaHistories { get; set; }

	public static class Index
	{
		public static readonly int PpGachaIndex = 0;
		public static readonly int CoinGachaIndex = 2;
	}

    /// <summary>
    /// Keys must match the field names in the response payload.
    /// </summary>
    class ValueKey
    {
        public static readonly string Gachas = "gachas";
        public static readonly string Characters = "characters";
        public static readonly string GachaHistories = "gacha_histories";
    }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // ガチャ情報一覧の取得
        Gachas = dictionary.ConvertToEntityList<Gacha>(ValueKey.Gachas);
        // Characters are read like the other lists, straight from the "characters" array with no
        // filtering.
        Characters = dictionary.ConvertToEntityList<Character>(ValueKey.Characters);
        // ガチャ履歴一覧の取得
        GachaHistories = dictionary.ConvertToEntityList<GachaHistory>(ValueKey.GachaHistories);
    }
}
