/*
 * Response type whose AfterInitialize reads nothing from the server dictionary.
 */
using System.Collections;

public class RecoverApResponse : ServerResponse
{
	protected override void AfterInitialize(IDictionary dictionary)
	{
	}
}
