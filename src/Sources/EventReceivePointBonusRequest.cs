/*
 * Claims a point bonus of one normal event as a POST. Unlike the drefes version, the event id is
 * sent both in the path and as a parameter, alongside the point value, both as strings.
 */
using System.Collections.Generic;

public class EventReceivePointBonusRequest : ServerRequest
{
	private int point;
	private int id = 1;
	public EventReceivePointBonusRequest(int id, int point)
	{
		this.id = id;
		this.point = point;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/event/normal/", id.ToString() + "/receive_point_bonus");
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
		return new Dictionary<string, object>
		{
			{
				ValueKey.Id,
				id.ToString()
			},
			{
				ValueKey.Point,
				point.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new EventReceivePointBonusResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Point = "point";
	}
}
