/*
 * Base for list requests: subclasses supply the path and response type, and no query parameters
 * are sent.
 */
using System.Collections.Generic;

public abstract class BaseUnitListRequest : ServerRequest
{
	public override abstract string RequestPath { get; }

	public override abstract ServerResponse CreateResponse();

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}
}
