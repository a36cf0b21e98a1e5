/*
 * Fills a card's unit membership from a keyed dictionary: quest and drefes unit type lists, a map
 * of live unit types per IdolType, two flags and an optional locked quest unit type.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using GameKit;

using static Unit;


public class CardUnitInfo : IEntity
{

	public List<UnitType> QuestUnitTypes { get; set; }

	public List<UnitType> DrefesUnitTypes { get; set; }

	public Dictionary<IdolType, List<UnitType>> LiveUnitTypes { get; set; }

	public bool InLockedUnit { get; set; }

	public bool InUnit { get; set; }

	public UnitType? LockedQuestUnitType { get; set; }

	public void Initialize(IDictionary dictionary)
	{
		this.QuestUnitTypes = dictionary.List<UnitType>(ValueKey.QuestUnitTypes);
		this.DrefesUnitTypes = dictionary.List<UnitType>(ValueKey.DrefesUnitTypes);

		// The map is created before the lookup, so LiveUnitTypes is an empty dictionary rather
		// than null when the lookup returns null.
		this.LiveUnitTypes = new Dictionary<IdolType, List<UnitType>>();
		var liveUnitTypes = dictionary.Dictionary<IList>(ValueKey.LiveUnitTypes);
		if (liveUnitTypes != null)
		{
			foreach (var liveUnitType in liveUnitTypes)
			{
				// Keys arrive as strings holding the integer value of an IdolType, so "2" becomes
				// (IdolType)2. int.Parse throws on a non-integer key, and Add throws if two keys
				// parse to the same value, such as "2" and "02".
				this.LiveUnitTypes.Add((IdolType)int.Parse(liveUnitType.Key), liveUnitType.Value.ToList<UnitType>());
			}
		}
		this.InUnit = dictionary.Value<bool>(ValueKey.InUnit);
		this.InLockedUnit = dictionary.Value<bool>(ValueKey.InLockedUnit);
		// The value is read as a nullable UnitType, so this property can hold no value.
		this.LockedQuestUnitType = dictionary.Value<UnitType?>(ValueKey.LockedQuestUnitType);
	}

	protected class ValueKey
	{
		public static readonly String QuestUnitTypes = "quest_unit_types";
		public static readonly String DrefesUnitTypes = "drefes_unit_types";
		public static readonly String LiveUnitTypes = "live_unit_types";
		public static readonly String InUnit = "in_unit";
		public static readonly String InLockedUnit = "in_locked_unit";
		public static readonly String LockedQuestUnitType = "locked_quest_unit_type";
	}
}
