/*
 * Posts a finished shooting game stage. The stage id goes in the path, the score is sent as a
 * string parameter, and the reply is parsed as a ShootingGameStageFinishResponse.
 */
using System.Collections.Generic;

public class ShootingGameStageFinishRequest : ServerRequest
{
	private int id;
	private int score;

	public ShootingGameStageFinishRequest(int id, int score)
	{
		this.id = id;
		this.score = score;
	}

	public override string RequestPath
	{
		get
		{
			// Example: id 12 gives /shooting_game/stages/12/finish.
			return string.Format("/shooting_game/stages/{0}/finish", id.ToString());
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
		param.Add(ValueKey.Score, score.ToString());
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new ShootingGameStageFinishResponse();
	}

	private class ValueKey
	{
		public static readonly string Score = "score";
	}
}
