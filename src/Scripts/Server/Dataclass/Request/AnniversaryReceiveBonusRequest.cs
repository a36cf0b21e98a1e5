/*
 * Sends a POST that claims an anniversary's bonus, with the id in the path and no query
 * parameters. AnniversaryReceiveBonusResponse reads the reply.
 */
using System.Collections.Generic;

/// <summary>
/// 記念日ボーナス受け取りリクエストクラス
/// </summary>
public class AnniversaryReceiveBonusRequest : ServerRequest
{
	private int anniversarieId;

	public AnniversaryReceiveBonusRequest(int anniversarieId)
	{
		this.anniversarieId = anniversarieId;
	}

	public override string RequestPath
	{
		get
		{
			// For example, anniversarieId 3 yields /anniversaries/3/receive_bonus.
			return string.Format("/anniversaries/{0}/receive_bonus", anniversarieId.ToString());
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
		return new AnniversaryReceiveBonusResponse();
	}
}
