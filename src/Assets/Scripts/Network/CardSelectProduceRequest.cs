/*
 * POST request to /user/cards/select_produce that sends one card id as the card_id value and reads
 * the reply as a CardSelectProduceResponse.
 */
using System.Collections.Generic;

public class CardSelectProduceRequest : ServerRequest
{
	private int cardId;

	public CardSelectProduceRequest(int cardId)
	{
		this.cardId = cardId;
	}

	public override string RequestPath { get { return "/user/cards/select_produce"; } }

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
		return new CardSelectProduceResponse();
	}

	private class ValueKey
	{
		public static readonly string CardId = "card_id";
	}
}
