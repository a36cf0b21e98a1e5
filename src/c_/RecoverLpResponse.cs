/*
 * Response type with an empty AfterInitialize; it parses no fields.
 */
using System.Collections;

public class RecoverLpResponse : ServerResponse
{
	protected override void AfterInitialize(IDictionary dictionary)
	{
	}
}
