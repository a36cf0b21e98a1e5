/*
 * Posts the start of a quest. The quest id goes in the path. The parameters carry an optional unit
 * type, optional item ids and option ids read from a new AppSetting.
 */
using System.Collections.Generic;

public class QuestSelectRequest : ServerRequest
{
	private int id;
	private List<int> effectiveItemIds;

	public QuestSelectRequest(int id, List<int> effectiveItemIds)
	{
		this.id = id;
		this.effectiveItemIds = effectiveItemIds;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("quests/{0}/execute", id);
		}
	}

	public int UnitTypeId { get; set; }

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// Zero stands for unset, so a unit type id of 0 is never sent.
		if (UnitTypeId != 0)
		{
			dictionary.Add(ValueKey.UnitTypeId, UnitTypeId);
		}
		if (!ListUtil.IsNullOrEmpty(effectiveItemIds))
		{
			dictionary.Add(ValueKey.EffectiveItemIds, effectiveItemIds);
		}

		AppSetting settings = new AppSetting();
		var ids = new List<int>();
		// Option id 1 is added when NoCardEventIfCompleted is on, and 2 when
		// CharaEventAvailableInEventQuest is on. The key is sent even when the list is empty: with
		// both off it carries [], and with both on it carries [1, 2].
		if (settings.NoCardEventIfCompleted)
			ids.Add(1);
		if (settings.CharaEventAvailableInEventQuest)
			ids.Add(2);
		dictionary.Add(ValueKey.EffectiveOptionIds, ids);

		return  dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new QuestSelectResponse();
	}

	private class ValueKey
	{
		public static readonly string UnitTypeId = "unit_type_id";
		public static readonly string EffectiveItemIds = "effective_item_ids[]";
		public static readonly string EffectiveOptionIds = "effective_option_ids[]";
	}
}
