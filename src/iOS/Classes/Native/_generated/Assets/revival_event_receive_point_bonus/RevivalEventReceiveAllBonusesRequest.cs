/*
 * Posts a claim for all point bonuses of one revival event. The event id goes in the path, and the
 * bonus origin type is sent as its integer value.
 */
using System.Collections.Generic;

public class RevivalEventReceiveAllBonusesRequest : ServerRequest
{
	private int id;
	private RevivalEventPointBonus.OriginalType originalType;

	public RevivalEventReceiveAllBonusesRequest(int id, RevivalEventPointBonus.OriginalType originalType)
	{
		this.id = id;
		this.originalType = originalType;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/revival_events/{0}/receive_all_point_bonuses", id.ToString());
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var param = new Dictionary<string, object>();
		// The enum is cast so that its number, not its name, goes into the dictionary.
		param.Add(ValueKey.OriginalTypeId, (int)originalType);
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		// Shares RevivalEventReceivePointBonusResponse with RevivalEventReceiveBonusRequest.
		return new RevivalEventReceivePointBonusResponse();
	}

	private class ValueKey
	{
		public static readonly string OriginalTypeId = "original_type_id";
	}
}
