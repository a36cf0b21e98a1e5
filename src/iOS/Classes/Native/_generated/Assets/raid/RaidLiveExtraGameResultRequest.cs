/*
 * Posts the result of a raid live extra game, with the live id in the path and the card id list
 * under card_ids[].
 */
using System.Collections.Generic;

public class RaidLiveExtraGameResultRequest : ServerRequest
{
	private string id;
	private List<int> cardIds;

	public RaidLiveExtraGameResultRequest(string id, List<int> cardIds)
	{
		this.id = id;
		this.cardIds = cardIds;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/raid_lives/{0}/extra_game_result", id);
		}
	}

	public override MethodType MethodType {
		get {
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var param = new Dictionary<string, object>();
		// The list reference itself is stored, not a copy, and it is added even when null or
		// empty.
		param.Add(ValueKey.CardIds, cardIds);
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveExtraGameResultResponse();
	}

	private static class ValueKey
	{
		public static readonly string CardIds = "card_ids[]";
	}
}
