/*
 * Fills the map like the item version but casts each parsed key to Jewel.Type, keeping numbers
 * that have no named member.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class DropJewelsRangeMap : MapEntity<Jewel.Type, object>
{
	public sealed override void Initialize (IDictionary dictionary)
	{
		var mapDic = dictionary.ToDictionary<object> ();
		if(mapDic != null) {
			foreach (var kvp in mapDic) {
				map.Add ((Jewel.Type)int.Parse(kvp.Key), kvp.Value);
			}
		}
	}
}
