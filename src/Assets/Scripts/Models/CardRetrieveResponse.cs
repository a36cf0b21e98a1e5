/*
 * Holds the server's reply to retrieving a card: the list of the user's current cards and the
 * single card just retrieved, both converted from the decoded dictionary in AfterInitialize.
 */
using System.Collections;
using System.Collections.Generic;

public class CardRetrieveResponse : ServerResponse
{
	public CardRetrieveResponse()
	{
	}

	public List<UserCard> UserCards {
		get;
		private set;
	}

	public UserCard RetrievedUserCard {
		get;
		private set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.CardsKey);
		RetrievedUserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.RetrievedUserCardKey);
	}
	
	
	private class ValueKey
	{
		/// <summary>
		/// The list arrives under current_user_cards, a key that does not match the property name.
		/// </summary>
		public static readonly string CardsKey = "current_user_cards";
		public static readonly string RetrievedUserCardKey = "retrieved_user_card";
	}
}
