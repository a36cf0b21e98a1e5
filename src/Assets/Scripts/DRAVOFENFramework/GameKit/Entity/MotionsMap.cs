/*
 * Motion map entity: Initialize replaces the map with string-to-string entries.
 */
using System.Collections;
using GameKit;

public class MotionsMap : MapEntity<string, string> {
	#region Implement MapEntity.
	public override void Initialize(IDictionary dictionary) {
		map = dictionary.ToDictionary<string>();
	}
	#endregion
}
