/*
 * Posts a character ID and a rank to /user/character_loves/receive_bonus, converting each to a
 * string, and produces a CharacterLoveReceiveBonusResponse.
 */
using System.Collections.Generic;

public class CharacterLoveReceiveBonusRequest : ServerRequest
{
	private int characterId;
	private int rank;

	public CharacterLoveReceiveBonusRequest(int characterId, int rank)
	{
		this.characterId = characterId;
		this.rank = rank;
	}

	public override string RequestPath { get { return "/user/character_loves/receive_bonus"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }

	/// <summary>
	/// Both parameters are always sent, and rank is not limited to any range; for example, rank 0
	/// goes out as "0".
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
			{ ValueKey.Rank, rank.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterLoveReceiveBonusResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string Rank = "rank";
	}
}
