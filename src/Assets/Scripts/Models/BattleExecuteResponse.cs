/*
 * Holds the server's reply to executing a battle. It carries the same Drefes, unit type, unit,
 * rival user and rival unit as the confirm reply, plus two lists. AfterInitialize fills every
 * property from the decoded dictionary by the snake_case keys in ValueKey, and the private setters
 * keep them fixed afterwards.
 */
using System.Collections;
using System.Collections.Generic;

public class BattleExecuteResponse : ServerResponse
{
	public BattleExecuteResponse()
	{
	}

	public Drefes Drefes {
		get;
		private set;
	}
	
	public Unit.UnitType UnitType {
		get;
		private set;
	}

	public Unit Unit {
		get;
		private set;
	}
	
	public User RivalUser {
		get;
		private set;
	}

	public Unit RivalUnit {
		get;
		private set;
	}

	public List<IdolType> AdvantageIdolTypes {
		get;
		private set;
	}
	
	public List<int> RivalUserCardsIndexes {
		get;
		private set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Drefes = dictionary.ConvertToEntity<Drefes>(ValueKey.Drefes);
		UnitType = dictionary.Value<Unit.UnitType>(ValueKey.UnitTypeId);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
		RivalUser = dictionary.ConvertToEntity<User>(ValueKey.RivalUser);
		RivalUnit = dictionary.ConvertToEntity<Unit>(ValueKey.RivalUnit);
		
		// Read from the key advantage_type_ids even though the property name drops the Ids part;
		// each entry is taken as an IdolType value.
		AdvantageIdolTypes = dictionary.List<IdolType>(ValueKey.AdvantageTypeIds);
		
		// Kept as plain ints, exactly as sent under rival_user_cards_indexes.
		RivalUserCardsIndexes = dictionary.List<int>(ValueKey.RivalUserCardsIndexes);
	}
	
	private class ValueKey
	{
		public static readonly string Drefes = "drefes";
		public static readonly string UnitTypeId = "unit_type_id";
		public static readonly string Unit = "unit";
		public static readonly string RivalUser = "rival_user";
		public static readonly string RivalUnit = "rival_unit";
		public static readonly string AdvantageTypeIds = "advantage_type_ids";
		public static readonly string RivalUserCardsIndexes = "rival_user_cards_indexes";
	}
}
