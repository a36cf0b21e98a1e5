/*
 * Holds the timezone string the server returns, read in AfterInitialize under the key timezone.
 */
using System.Collections;

public class TimezoneUpdateResponse : ServerResponse
{
	public TimezoneUpdateResponse()
	{
	}

	public string Timezone {
		get;
		set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Timezone = dictionary.Value<string>(ValueKey.Timezone);
	}
	
	private class ValueKey
	{
		public static readonly string Timezone = "timezone";
	}
}
