/*
 * Replaces the entity's map with the string-to-int dictionary that ToDictionary<int> builds from
 * the raw input.
 */
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class ReceivedAppealGiftMap : MapEntity<string, int>
{
	#region Public Calss methods

	public override void Initialize(System.Collections.IDictionary dictionary)
	{
		this.map = dictionary.ToDictionary<int>();
	}
	#endregion
}
