/*
 * Reads the bonus idol types from the payload list. Initialize does not fill RivalUserName, so it
 * stays null unless set through its property.
 */
using System.Collections.Generic;
using System.Collections;

using GameKit;

public class Battle : IEntity
{
	public List<IdolType> BonusIdolTypes { get; set; }

	public string RivalUserName { get; set; }

	class ValueKey
	{
		public static readonly string BonusIdolTypeIds = "bonus_idol_type_ids";
	}

	public void Initialize (IDictionary dictionary)
	{
		BonusIdolTypes = dictionary.List<IdolType>(ValueKey.BonusIdolTypeIds);
	}
}
