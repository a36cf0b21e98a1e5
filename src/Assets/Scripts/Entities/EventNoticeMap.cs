/*
 * Replaces the map wholesale with the dictionary's string-to-int conversion.
 */
using System.Collections;
using GameKit;

public class EventNoticeMap : MapEntity<string, int>
{
	public override void Initialize (IDictionary dictionary)
	{
		map = dictionary.ToDictionary<int> ();
	}
}
