/*
 * Reads the result of running a gacha: the gacha, the drawn user cards, an optional next announced
 * rarity, the retry flag, an election ticket and a label string. It also links the raised-rarity
 * map, whose keys are card ids as strings, back to the drawn UserCard objects so callers can look
 * up a raised rarity by card.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// ガチャ実行APIのレスポンス用API
/// </summary>
public class GachaResultResponse : ServerResponse
{
	public Gacha Gacha { get; private set; }
	public List<UserCard> UserCards { get; private set; }
	public int? NextAnnounceRareTypeId { get; private set; }
	public Present ElectionTicket { get; private set; }
	public bool RetryAvailable { get; private set; }
	public Dictionary<UserCard, int> RaisedCardRareTypeIdMap { get; private set; }
	public string AppControllerLabel { get; private set; }

	class ValueKey
	{
		public static readonly string GachaKey = "gacha";
		public static readonly string UserCardsKey = "user_cards";
		public static readonly string NextAnnounceRareTypeId = "next_announce_rare_type_id";
		public static readonly string ElectionTicket = "election_ticket";
		public static readonly string RetryAvailable = "retry_available";
		public static readonly string RaisedCardRareTypeIdMap = "raised_card_rare_type_id_map";
		public static readonly string AppControllerLabel = "app_controller_label";
	}

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		// ガチャ情報の取得
		Gacha = dictionary.ConvertToEntity<Gacha>(ValueKey.GachaKey);
		// ユーザーカード情報の取得
		UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCardsKey);
		// 次回告知カードレアリティID
		NextAnnounceRareTypeId = dictionary.Value<int?>(ValueKey.NextAnnounceRareTypeId);
		// リトライボタンの利用可否フラグの取得
		RetryAvailable = dictionary.Value<bool>(ValueKey.RetryAvailable);
		// ガチャチケットの取得
		ElectionTicket = dictionary.ConvertToEntity<Present>(ValueKey.ElectionTicket);

		RaisedCardRareTypeIdMap = new Dictionary<UserCard, int>();
		var cardIdRareTypeIdMap = dictionary.Dictionary<int>(ValueKey.RaisedCardRareTypeIdMap);
		foreach (var kvp in cardIdRareTypeIdMap)
		{
			// Keys are parsed with int.Parse and matched against CardId; FindLast picks the last
			// matching card. Example: cards with CardId 5, 7, 5 and map {"5":4} link the third
			// card to 4.
			var userCardId = int.Parse(kvp.Key);
			var card = UserCards.FindLast(c => c.CardId == userCardId);
			// Keys with no matching drawn card are skipped rather than added.
			if (card != null)
			{
				RaisedCardRareTypeIdMap.Add(card, kvp.Value);
			}
		}

		AppControllerLabel = dictionary.Value<string>(ValueKey.AppControllerLabel);
	}
}
