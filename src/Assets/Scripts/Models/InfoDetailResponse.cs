/*
 * Holds one Info entity, converted in AfterInitialize from the info key of the decoded dictionary.
 */
using System.Collections;

public class InfoDetailResponse : ServerResponse
{
	public InfoDetailResponse()
	{
	}

	public Info Info {
		get;
		private set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Info = dictionary.ConvertToEntity<Info>(ValueKey.Info);
	}
	
	private class ValueKey
	{
		public static readonly string Info = "info";
	}
}
