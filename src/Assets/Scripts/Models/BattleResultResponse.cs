/*
 * Holds the server's reply to a finished battle: the Drefes entity and a Present, each converted
 * by AfterInitialize from the decoded dictionary under the keys in ValueKey.
 */
using System.Collections;

public class BattleResultResponse : ServerResponse
{
	public BattleResultResponse()
	{
	}

	public Drefes Drefes {
		get;
		private set;
	}
	
	public Present Present {
		get;
		private set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Drefes = dictionary.ConvertToEntity<Drefes>(ValueKey.Drefes);
		Present = dictionary.ConvertToEntity<Present>(ValueKey.Present);
	}
	
	private class ValueKey
	{
		public static readonly string Drefes = "drefes";
		public static readonly string Present = "present";
	}
}
