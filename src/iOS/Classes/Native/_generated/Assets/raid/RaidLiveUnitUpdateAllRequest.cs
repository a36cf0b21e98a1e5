/*
 * Posts every raid live unit for one idol type at once, sending the type as its integer value
 * along with the card id list. The reply object is an EmptyResponse.
 */
using System.Collections.Generic;

public class RaidLiveUnitUpdateAllRequest : ServerRequest
{
	private int idolTypeId;
	private List<int> cardIds;

	public RaidLiveUnitUpdateAllRequest(IdolType idolType, List<int> cardIds)
	{
		this.idolTypeId = (int)idolType;
		this.cardIds = cardIds;
	}

	public override string RequestPath
	{
		get
		{
			return "/raid_live/units/update_all";
		}
	}

	public override MethodType MethodType {
		get {
			return MethodType.POST;
		}
    }

	public override Dictionary<string, object> CreateQueryDictionary ()
	{
		var param = new Dictionary<string, object> ();
		// The idol type id is added as an int, while RecoverLpRequest sends its count as a string.
		param.Add (ValueKey.IdolTypeId, idolTypeId);
		param.Add (ValueKey.CardIds, cardIds);
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new EmptyResponse();
	}

	private class ValueKey
	{
		public static readonly string IdolTypeId = "idol_type_id";
		public static readonly string CardIds = "card_ids[]";
	}
}
