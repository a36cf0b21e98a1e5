/*
 * Reads the gacha card list together with two string-keyed maps, one of int values and one of
 * string values. Lazy asset codes are collected only if LazyAssetCodeKeys is set before
 * initialization; when it stays null, LazyAssetCodes is an empty list.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;
using System.Linq;


public class GachaCardsResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Cards = "cards";
		public static readonly string CharacterIdYearTypeIdMap = "character_id_year_type_id_map";
		public static readonly string yearTypeIdNameMap = "year_type_id_name_map";
	}
	public List<Card> Cards { get; private set; }
	/// <summary>
	/// キャラクターIDから年齢取得用
	/// </summary>
	public Dictionary<string, int> CharacterIdYearTypeIdMap { get; private set; }
	/// <summary>
	/// 学年取得用
	/// </summary>
	public Dictionary<string, string> yearTypeIdNameMap { get; private set; }

	/// <summary>
	/// 遅延読み込みアセット情報
	/// </summary>
	public IEnumerable<string> LazyAssetCodeKeys { get; set; } = null;

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Cards = dictionary.ConvertToEntityList<Card>(ValueKey.Cards);
		CharacterIdYearTypeIdMap = dictionary.Dictionary<int>(ValueKey.CharacterIdYearTypeIdMap);
		yearTypeIdNameMap = dictionary.Dictionary<string>(ValueKey.yearTypeIdNameMap);

		if (LazyAssetCodeKeys == null)
		{
			LazyAssetCodes = new List<string>();
		}
		else
		{
			// SelectMany defers the work, so each card's GetLazyAssetCodes runs only when
			// LazyAssetCodes is enumerated.
			LazyAssetCodes = Cards.SelectMany(card =>
			{
				return card.GetLazyAssetCodes(LazyAssetCodeKeys, null);
			});
		}
	}
}
