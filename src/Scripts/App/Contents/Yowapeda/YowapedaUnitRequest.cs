/*
 * Base for unit update requests, sent as POST. The unit type id goes under "type_id" and the card
 * id list under "card_ids[]". Subclasses set both fields and supply the path and response type.
 */
using System.Collections.Generic;

public abstract class BaseUnitUpdateRequest : ServerRequest
{
	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	protected int unitTypeId;
	protected List<int> cardIds;

	public override abstract string RequestPath { get; }

	public override abstract ServerResponse CreateResponse();

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>()
		{
			{ ValueKey.UnitTypeId, unitTypeId },
			{ ValueKey.CardIds, cardIds },
		};
	}

	class ValueKey
	{
		public static readonly string UnitTypeId = "type_id";
		public static readonly string CardIds = "card_ids[]";
	}
}
