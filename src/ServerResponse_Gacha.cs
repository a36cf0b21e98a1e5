/*
 * Reads a gacha detail response and builds lookup tables from it. The gacha, its cards and three
 * string-keyed maps are read first. Then the string rarity keys are parsed to ints and the cards
 * are grouped by rarity through the card-to-rarity map. Lazy asset codes are built from the card
 * list last, which depends on LazyAssetCodeKeys being assigned before initialization.
 */
using System.Collections.Generic;
using System.Linq;
using GameKit;

/// <summary>
/// ガチャの情報を取得するAPIのレスポンス用API
/// </summary>
public class GachaDetailResponse : ServerResponse
{
	public Gacha Gacha { get; private set; }
	public List<Card> Cards { get; private set; }
	public Dictionary<string, string> CardRatio { get; private set; }
	public Dictionary<string, string> GachaRareTypeIDNameMap { get; private set; }
	public Dictionary<string, int> CardIDGachaRareTypeIDMap { get; private set; }
	/// <summary>
	/// Must be set before AfterInitialize runs; if it is still null there, LazyAssetCodes becomes
	/// an empty list.
	/// </summary>
	public IEnumerable<string> LazyAssetCodeKeys { get; set; }

	/// <summary>
	/// ガチャレアリティ毎のカード情報
	/// </summary>
	public Dictionary<int, List<Card>> GachaRareTypeIdCardsMap { get; private set; }

	/// <summary>
	/// ガチャレアリティと文字列のマップ
	/// </summary>
	public Dictionary<int, string> GachaRareTypeIdNameMap { get; private set; }
	
	private static class ValueKey
	{
		public static readonly string GachaKey = "gacha";
		public static readonly string CardsKey = "cards";
		public static readonly string CardRatio = "card_ratios";
		public static readonly string GachaRareTypeIDNameMap = "gacha_rare_type_id_name_map";
		public static readonly string CardIDGachaRareTypeIDMap = "card_id_gacha_rare_type_id_map";
	}

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		// ガチャ情報の取得
		Gacha = dictionary.ConvertToEntity<Gacha>(ValueKey.GachaKey);

		// カード情報の取得
		Cards = dictionary.ConvertToEntityList<Card>(ValueKey.CardsKey);

		CardRatio = dictionary.Dictionary<string>(ValueKey.CardRatio);

		GachaRareTypeIDNameMap = dictionary.Dictionary<string>(ValueKey.GachaRareTypeIDNameMap);
		CardIDGachaRareTypeIDMap = dictionary.Dictionary<int>(ValueKey.CardIDGachaRareTypeIDMap);

		GachaRareTypeIdCardsMap = new Dictionary<int, List<Card>>();
		GachaRareTypeIdNameMap = new Dictionary<int, string>();
		foreach (var kvp in GachaRareTypeIDNameMap)
		{
			// A rarity key that is not an integer string makes int.Parse throw FormatException.
			// Example: name map {"1":"N","3":"SR"} with cards 10→1, 11→3, 12→1 gives {1:[10,12],
			// 3:[11]}.
			var id = int.Parse(kvp.Key);
			GachaRareTypeIdNameMap[id] = kvp.Value;

			var cards = new List<Card>();
			foreach (var card in Cards)
			{
				// Every card ID must be in the card-to-rarity map, or the indexer throws
				// KeyNotFoundException; a rarity with no cards still gets an empty list.
				var type = CardIDGachaRareTypeIDMap[card.ID.ToString()];
				if (id == type)
				{
					cards.Add(card);
				}
			}
			GachaRareTypeIdCardsMap[id] = cards;
		}

		// AssetCode一覧を初期化
		if (LazyAssetCodeKeys == null)
		{
			LazyAssetCodes = new List<string>();
		}
		else
		{
			// Deferred query: codes are produced when enumerated, in card order, and enumeration
			// stops at the first null code.
			LazyAssetCodes = (from c in Cards
			                  from u in c.GetLazyAssetCodes(LazyAssetCodeKeys, null)
			                  select u).TakeWhile(c => c != null);
		}
	}
}
