/*
 * Requests the asset list from /assets.mpac, optionally for a single page. The parameterless
 * constructor leaves page unset, and then no page parameter is sent.
 */
using System.Collections.Generic;

public class AllAssetsRequest : ServerRequest
{
	private int? page;

	public AllAssetsRequest()
	{
	}

	public AllAssetsRequest(int page)
	{
		this.page = page;
	}

	public override string RequestPath { get { return "/assets.mpac"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// Page is added as a boxed int rather than its string form.
		if (page.HasValue)
		{
			dictionary.Add("page", page.Value);
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new AllAssetsResponse();
	}
}
