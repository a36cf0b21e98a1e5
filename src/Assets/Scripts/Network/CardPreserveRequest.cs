/*
 * Posts a list of card IDs to /user/cards/preserve. The list goes into the parameters as one value
 * under the array-style key card_ids[], and its elements are not converted to strings.
 */
using System.Collections.Generic;

public class CardPreserveRequest : ServerRequest
{
	private List<int> cardIds;

	public CardPreserveRequest(List<int> cardIds)
	{
		// The list is kept by reference, so edits made before the query is built are sent.
		this.cardIds = cardIds;
	}

	public override string RequestPath { get { return "/user/cards/preserve"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CardIds, cardIds },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CardPreserveResponse();
	}

	private class ValueKey
	{
		public static readonly string CardIds = "card_ids[]";
	}
}
