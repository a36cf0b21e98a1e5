/*
 * POST request to /shooting_game/stages/{id}/start, formatted from the int id, with a null query
 * dictionary and a ShootingGameStageStartResponse created for the reply.
 */
using System.Collections.Generic;

public class ShootingGameStageStartRequest : ServerRequest
{
	private int id;

	public ShootingGameStageStartRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/shooting_game/stages/{0}/start", id.ToString());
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
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new ShootingGameStageStartResponse();
	}
}
