/*
 * Requests cards for one character from /cards. character_id is always sent, while the asset code
 * keys and the page are added only when set. The constructor seeds CardAssetTypes with the Detail
 * key, so callers must replace that list, or set it to null, to change or drop this parameter.
 */
using System.Collections.Generic;

public class CharacterCardListRequest : ServerRequest
{
	public CharacterCardListRequest(int characterId)
	{
		this.characterId = characterId;
		CardAssetTypes = new List<string>{UserCard.AssetCodeKey.Detail};
	}

	public override string RequestPath { get { return "/cards"; } }

	public int characterId { get; set; }

	public List<string> CardAssetTypes { get; set; }

	public int? Page { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(ValueKey.CharacterId, characterId.ToString());
		if (CardAssetTypes != null)
		{
			dictionary.Add(ValueKey.CardAssetTypes, CardAssetTypes);
		}
		// Page 2 is sent as "2", and a null Page leaves the key out.
		if (Page.HasValue)
		{
			dictionary.Add(ValueKey.Page, Page.Value.ToString());
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterCardListResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string CardAssetTypes = "card_asset_code_keys[]";
		public static readonly string Page = "page";
	}
}
