/*
 * Reads a unit list reply and links each card in every unit to its skill, using the skill
 * dictionary keyed by id text. Lazy asset codes are collected only if LazyAssetCodeKeys was
 * assigned before initialization; otherwise LazyAssetCodes is an empty list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class DrefesUnitListResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string UnitsKey = "units";
		public static readonly string UserCards = "user_cards";
		public static readonly string DrefesSkills = "drefes_skills";
		public static readonly string TypeId = "type_id";
		public static readonly string CardIdSpecialEffectsMap = "card_id_special_effects_map";
	}
	public List<Unit> Units { get; private set; }
	public List<UserCard> UserCards { get; set; }
	public Dictionary<string, DrefesSkill> DrefesSkills { get; set; }
	public Unit.UnitType UnitType { get; private set; }
	public CardIdSpecialEffectsMap CardIdSpecialEffectsMap { get; private set; }

	public IEnumerable<string> LazyAssetCodeKeys { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Units = dictionary.ConvertToEntityList<Unit>(ValueKey.UnitsKey);
		UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		DrefesSkills = dictionary.ConvertToEntityDictionary<DrefesSkill>(ValueKey.DrefesSkills);

		foreach (var unit in Units)
		{
			foreach(var card in unit.UserCards)
			{
				if (card == null) continue;
				// The dictionary keys are strings, so the numeric skill id is converted to text
				// before the lookup. A card whose id is missing from the map keeps its DrefesSkill
				// as it was.
				if (DrefesSkills.ContainsKey(card.DrefesSkillId.ToString()))
				{
					card.DrefesSkill = DrefesSkills[card.DrefesSkillId.ToString()];
				}
			}
		}

		UnitType = (Unit.UnitType)dictionary.Value<int>(ValueKey.TypeId);
		CardIdSpecialEffectsMap = dictionary.ConvertToEntity<CardIdSpecialEffectsMap>(ValueKey.CardIdSpecialEffectsMap);
	
		// 遅延取得リソース
		if(LazyAssetCodeKeys == null)
		{
			LazyAssetCodes = new List<string>();
		}
		else
		{
		// SelectMany is deferred, so GetLazyAssetCodes runs only when LazyAssetCodes is
		// enumerated. It reads the UserCards list, not the cards inside Units.
		LazyAssetCodes = UserCards.SelectMany(userCard =>
		{
				return userCard.GetLazyAssetCodes(LazyAssetCodeKeys, null);
			});
		}
	}
}
