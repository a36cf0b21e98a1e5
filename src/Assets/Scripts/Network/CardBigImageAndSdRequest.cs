/*
 * Request for /cards/big_image_and_sd that sends one card id as the card_id query value, converted
 * to a string, and answers with a CardBigImageAndSdResponse.
 */
using System.Collections.Generic;

public class CardBigImageAndSdRequest : ServerRequest
{
	private int cardId;

	public CardBigImageAndSdRequest(int cardId)
	{
		this.cardId = cardId;
	}

	public override string RequestPath { get { return "/cards/big_image_and_sd"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CardId, cardId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CardBigImageAndSdResponse();
	}

	private class ValueKey
	{
		public static readonly string CardId = "card_id";
	}
}
