/*
 * POST request to /user/cards/retrieve that sends one card id as the card_id value and reads the
 * reply as a CardRetrieveResponse.
 */
using System.Collections.Generic;

public class CardRetrieveRequest : ServerRequest
{
	private int cardId;

	public CardRetrieveRequest(int cardId)
	{
		this.cardId = cardId;
	}

	public override string RequestPath { get { return "/user/cards/retrieve"; } }

	/// <summary>
	/// Overrides the base method so this call is sent as POST.
	/// </summary>
	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CardId, cardId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CardRetrieveResponse();
	}

	private class ValueKey
	{
		public static readonly string CardId = "card_id";
	}
}
