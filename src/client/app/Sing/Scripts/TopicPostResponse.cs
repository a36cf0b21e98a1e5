/*
 * Adds no fields of its own to ServerResponse, and its AfterInitialize does nothing.
 */
using System.Collections;
using System.Collections.Generic;

public class TopicPostResponse:ServerResponse 
{
	protected override void AfterInitialize (IDictionary dictionary)
	{
	}

	class ValueKey
	{
	}

}
