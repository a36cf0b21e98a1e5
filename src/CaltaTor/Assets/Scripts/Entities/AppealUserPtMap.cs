using System.Collections;

using GameKit;

public class AppealUserPtMap : MapEntity<string, int>
{
	/// <summary>
	/// Replaces the map wholesale, so entries added earlier through Add are dropped.
	/// </summary>
	public override void Initialize (IDictionary dictionary)
	{
		map = dictionary.ToDictionary<int> ();
	}
}
