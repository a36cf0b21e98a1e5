/*
 * Parses a reply carrying a single store URL string under its one key.
 */
using System.Collections.Generic;
using GameKit;




public class StoreUrlResponse : ServerResponse
{
	public StoreUrlResponse()
	{

	}

	public string Url { get; private set; }

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		this.Url = dictionary.Value<string>(ValueKey.Url);
	}

	private class ValueKey {
	    public static readonly string Url = "url";
	}
}
