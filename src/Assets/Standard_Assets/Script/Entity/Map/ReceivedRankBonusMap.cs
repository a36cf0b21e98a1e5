/*
 * Converts the input to string-keyed bools, then adds each entry under its key parsed as an int.
 */
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class ReceivedRankBonusMap : MapEntity<int, bool>
{
	#region Public Calss methods

	public override void Initialize(System.Collections.IDictionary dictionary)
	{
		var map = dictionary.ToDictionary<bool>();
		if (map != null)
		{
			foreach (var item in map)
			{
				// Entries are added to the existing map; a non-numeric key makes int.Parse throw,
				// and keys such as "1" and "01" both parse to 1, so the second Add throws.
				this.map.Add(int.Parse(item.Key), item.Value);
			}
		}
	}
	#endregion
}
