/*
 * Claims one ranking bonus of a drefes event as a POST. The event id goes into the path and the
 * bonus id is sent as the string parameter bonus_id. DrefesEventReceiveRankingBonusResponse is
 * created for the reply.
 */
using System.Collections.Generic;

public class DrefesEventReceiveRankingBonusRequest : ServerRequest
{
	private int bonusId;
	private int id = 1;
	public DrefesEventReceiveRankingBonusRequest(int id, int bonusId)
	{
		this.id = id;
		this.bonusId = bonusId;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/drefes/events/", id.ToString() + "/receive_ranking_bonus");
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	/// <summary>
	/// Only bonus_id is sent; unlike the normal-event version, the event id is not repeated among
	/// the parameters.
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{
				ValueKey.BonusId,
				bonusId.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesEventReceiveRankingBonusResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string BonusId = "bonus_id";
	}
}
