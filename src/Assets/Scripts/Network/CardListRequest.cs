/*
 * Requests the user's cards from /user/cards. When UserCardAssetCodeKeys is set, it is sent under
 * user_card_asset_code_keys[]. LazyAssetCodeKeys is handed to the CardListResponse that
 * CreateResponse builds.
 */
using System.Collections.Generic;

public class CardListRequest : ServerRequest
{
	public CardListRequest()
	{
	}

	public override string RequestPath { get { return "/user/cards"; } }

	public List<string> UserCardAssetCodeKeys { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// An empty but non-null list still produces a dictionary; only null sends no parameters.
		if (UserCardAssetCodeKeys != null)
		{
			return new Dictionary<string, object>
			{
				{ ValueKey.UserCardAssetCodeKeys, UserCardAssetCodeKeys },
			};
		}
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CardListResponse()
		{
			LazyAssetCodeKeys = LazyAssetCodeKeys,
		};
	}
	public IEnumerable<string> LazyAssetCodeKeys;

	private class ValueKey
	{
		public static readonly string UserCardAssetCodeKeys = "user_card_asset_code_keys[]";
	}
}
