/*
 * Requests one anniversary's details with the id in the path. It keeps the base class's method,
 * sends no query, and AnniversarieDetailResponse reads the reply.
 */
using System.Collections.Generic;

/// <summary>
/// 記念日取得リクエストクラス
/// </summary>
public class AnniversarieDetailRequest : ServerRequest
{
	private int anniversarieId;

	public AnniversarieDetailRequest(int anniversarieId)
	{
		this.anniversarieId = anniversarieId;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/anniversaries/{0}", anniversarieId.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new AnniversarieDetailResponse();
	}
}
