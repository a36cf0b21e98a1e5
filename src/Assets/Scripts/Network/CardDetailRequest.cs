/*
 * Request for /user/cards/show that sends the card id as card_id; the two asset key lists are
 * copied into each new CardDetailResponse, so set them before CreateResponse is called.
 */
using System.Collections.Generic;

public class CardDetailRequest : ServerRequest
{
	public CardDetailRequest(int cardId)
	{
		CardId = cardId;
	}

	public override string RequestPath { get { return "/user/cards/show"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CardId, CardId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CardDetailResponse()
		{
			LazyAssetCodeKeys = LazyAssetCodeKeys,
			EagerAssetCodeKeys = EagerAssetCodeKeys,
		};
	}

	private int CardId;

	public IEnumerable<string> LazyAssetCodeKeys;

	public IEnumerable<string> EagerAssetCodeKeys;

	private class ValueKey
	{
		public static readonly string CardId = "card_id";
	}
}
