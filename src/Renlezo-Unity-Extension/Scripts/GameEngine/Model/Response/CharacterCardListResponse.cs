/*
 * Unpacks a paged card list together with the user's owned, preserved and album entries. It pairs
 * each card with its entry from each of the three lists and collects one detail texture asset code
 * per card for deferred loading. The three maps share the same keys, one per card in Cards, so
 * each of them has an entry for every listed card.
 */
using System.Collections;
using System.Collections.Generic;

public class CharacterCardListResponse : ServerResponse
{
	// カード一覧
	public List<Card> Cards{ get; private set; }

	// 所持情報
	public List< UserCard > UserCards { get; private set; }
	public List< UserPreservedCard > UserPreservedCards { get; private set; }
	public List< UserAlbumCard > UserAlbumCards { get; private set; }

	// ページネーション
	public Pagination Pagination { get; private set; }

	class ValueKey {
		public readonly static string Cards = "cards";
		public readonly static string UserCards = "user_cards";
		public readonly static string UserPreservedCards = "user_preserved_cards";
		public readonly static string UserAlbumCards = "user_album_cards";
		public readonly static string Pagination = "card_pagination"; 
	}

	public Dictionary<Card, UserCard> UserCardMap;
	public Dictionary<Card, UserAlbumCard> UserAlbumCardMap;
	public Dictionary<Card, UserPreservedCard> UserPreservedCardMap;

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Cards = dictionary.ConvertToEntityList<Card>(ValueKey.Cards);
		UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		UserPreservedCards = dictionary.ConvertToEntityList<UserPreservedCard>(ValueKey.UserPreservedCards);
		UserAlbumCards = dictionary.ConvertToEntityList<UserAlbumCard>(ValueKey.UserAlbumCards);

		Pagination = dictionary.ConvertToEntity<Pagination> (ValueKey.Pagination);

		UserCardMap = new Dictionary<Card, UserCard> ();
		UserAlbumCardMap = new Dictionary<Card, UserAlbumCard> ();
		UserPreservedCardMap = new Dictionary<Card, UserPreservedCard> ();

		var assetCodes = new List< string>();
		Cards.ForEach(_card =>
		{
			// Each Find scans its whole list and returns the first entry whose CardId equals the
			// card's ID, or the default value when none does. A card with no user entry is
			// therefore still added with an empty value. Add throws if Cards repeats a key.
			UserCard userCard = UserCards.Find(_userCard=>_userCard.CardId == _card.ID);
			UserCardMap.Add(_card, userCard);

			UserAlbumCard userAlbumCard = UserAlbumCards.Find(_userAlbumCard=>_userAlbumCard.CardId == _card.ID);
			UserAlbumCardMap.Add(_card, userAlbumCard);

			UserPreservedCard userPreservedCard = UserPreservedCards.Find(_userPreservedCard=>_userPreservedCard.CardId == _card.ID);
			UserPreservedCardMap.Add(_card, userPreservedCard);

			// Every card adds its code with no filtering, so a page of 30 cards queues 30 codes.
			assetCodes.Add(_card.CardDetailTextureAssetCode);
		});
		LazyAssetCodes = assetCodes;
	}
}
