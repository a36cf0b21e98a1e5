/*
 * Request for /shooting_games/{id} with a null query dictionary; the reply object is a
 * ShootingGameDetailResponse, and the method type is ServerRequest's.
 */
using System.Collections.Generic;

public class ShootingGameDetailRequest : ServerRequest
{
	private int id;

	public ShootingGameDetailRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/shooting_games/{0}", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new ShootingGameDetailResponse();
	}
}
