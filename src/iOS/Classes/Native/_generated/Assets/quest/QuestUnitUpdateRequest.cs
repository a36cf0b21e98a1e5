/*
 * Sends a quest unit's card ids through BaseUnitUpdateRequest to /quest/units, storing the unit
 * type as its integer value in unitTypeId.
 */
using System.Collections.Generic;

public class QuestUnitUpdateRequest : BaseUnitUpdateRequest
{
	public QuestUnitUpdateRequest(Unit.UnitType unitType, List<int> cardIds)
	{
		unitTypeId = (int)unitType;
		this.cardIds = cardIds;
	}

	public override string RequestPath
	{
		get
		{
			return "/quest/units";
		}
	}

	public override ServerResponse CreateResponse()
	{
		return new QuestUnitUpdateResponse();
	}
}
