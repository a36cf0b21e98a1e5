/*
 * Claims a point bonus of a drefes event as a POST. The event id is placed in the path, and only
 * the point value goes in the parameters, as a string.
 */
using System.Collections.Generic;

public class DrefesEventReceivePointBonusRequest : ServerRequest
{
	private int point;
	private int id = 1;
	/// <summary>
	/// Both arguments are required, and the field initializer of 1 for id is always replaced here.
	/// </summary>
	public DrefesEventReceivePointBonusRequest(int id, int point)
	{
		this.id = id;
		this.point = point;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/drefes/events/", id.ToString() + "/receive_point_bonus");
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
				ValueKey.Point,
				point.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesEventReceivePointBonusResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Point = "point";
	}
}
