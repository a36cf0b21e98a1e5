/*
 * Serves replies that carry no data; AfterInitialize reads nothing.
 */
using System.Collections;
using System.Collections.Generic;

public class EmptyResponse : ServerResponse
{
	protected override void AfterInitialize(IDictionary data)
	{
		// do nothing
	}
}
