/*
 * Builds the request for one card's details at /cards/show, sending the card ID as a string under
 * card_id. Whatever LazyAssetCodeKeys holds at the moment CreateResponse runs is copied into the
 * AlbumCardDetailResponse, so set it before that call.
 */
using System.Collections.Generic;

public class AlbumCardDetailRequest : ServerRequest
{
	public AlbumCardDetailRequest(int cardId)
	{
		CardId = cardId;
	}

	public override string RequestPath { get { return "/cards/show"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CardId, CardId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new AlbumCardDetailResponse()
		{
			LazyAssetCodeKeys = LazyAssetCodeKeys,
		};
	}

    private int CardId;

    public IEnumerable<string> LazyAssetCodeKeys;

    private class ValueKey
	{
		public static readonly string CardId = "card_id";
	}
}
