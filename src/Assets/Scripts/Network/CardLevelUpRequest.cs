/*
 * Posts a card ID and a target level to /user/cards/level_up, converting both ints to strings
 * under card_id and level, and produces a CardLevelUpResponse.
 */
using System.Collections.Generic;

public class CardLevelUpRequest : ServerRequest
{
	private int cardId;
	private int level;

	public CardLevelUpRequest(int cardId, int level)
	{
		this.cardId = cardId;
		this.level = level;
	}

	public override string RequestPath { get { return "/user/cards/level_up"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }

	/// <summary>
	/// Neither value is range-checked; for example, cardId 12 and level 5 become "12" and "5".
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CardId, cardId.ToString() },
			{ ValueKey.Level, level.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CardLevelUpResponse();
	}

	private class ValueKey
	{
		public static readonly string CardId = "card_id";
		public static readonly string Level = "level";
	}
}
