/*
 * Adds no fields of its own to ServerResponse, and its AfterInitialize does nothing.
 */
using System.Collections;

public class TutorialFinishResponse:ServerResponse
{
	protected override void AfterInitialize (IDictionary dictionary)
	{
	}
	
	class ValueKey  
	{
	}
}
