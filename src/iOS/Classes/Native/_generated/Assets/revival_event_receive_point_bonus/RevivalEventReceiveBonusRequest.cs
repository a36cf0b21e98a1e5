/*
 * Posts a claim for one point bonus of a revival event. The event id goes in the path and
 * presentId goes in as an int parameter.
 */
using System.Collections.Generic;

public class RevivalEventReceiveBonusRequest : ServerRequest
{
	private int id;
	private int presentId;

	public RevivalEventReceiveBonusRequest(int id, int presentId)
	{
		this.id = id;
		this.presentId = presentId;
	}

	public override string RequestPath
	{
		get
		{
			// Example: id 4 gives /revival_events/4/receive_point_bonus.
			return string.Format("/revival_events/{0}/receive_point_bonus", id.ToString());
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
		param.Add(ValueKey.PresentId, presentId);
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		// Uses the same response type as RevivalEventReceiveAllBonusesRequest.
		return new RevivalEventReceivePointBonusResponse();
	}

	private class ValueKey
	{
		public static readonly string PresentId = "present_id";
	}
}
