/*
 * Requests quest/unit/index with a null query and passes its LazyAssetCodeKeys to the response it
 * creates.
 */
using System.Collections.Generic;

public class QuestUnitIndexRequest : ServerRequest
{
	public IEnumerable<string> LazyAssetCodeKeys;
	
	public QuestUnitIndexRequest()
	{
	}

	public override string RequestPath
	{
		get
		{
			return "quest/unit/index";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		// If LazyAssetCodeKeys is assigned after this call, the new value does not reach the
		// response already created.
		return new QuestUnitIndexResponse() { LazyAssetCodeKeys = LazyAssetCodeKeys };
	}

	private class ValueKey
	{
	}
}
