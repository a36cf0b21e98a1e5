/*
 * Parses a raid live unit list, then attaches DrefesSkill objects to each unit's cards by matching
 * DrefesSkillId against the string-keyed DrefesSkills map. It also derives LazyAssetCodes from
 * UserCards using LazyAssetCodeKeys, which must be set before AfterInitialize runs to have any
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class RaidLiveUnitListResponse : ServerResponse
{
	#region property

	public List<Unit> Units { get; set; }
	public List<UserCard> UserCards { get; set; }
	public Dictionary<string, DrefesSkill> DrefesSkills { get; set; }
	public CardIdSpecialEffectsMap CardIdSpecialEffectsMap { get; private set; }
	public IEnumerable<string> LazyAssetCodeKeys { get; set; }

	#endregion

	#region initialize

	#region key

	class ValueKey
	{
		public static readonly string UnitsKey = "units";
		public static readonly string UserCards = "user_cards";
		public static readonly string DrefesSkills = "drefes_skills";
		public static readonly string CardIdSpecialEffectsMap = "card_id_special_effects_map";
	}

	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.Units = dictionary.ConvertToEntityList<Unit>(ValueKey.UnitsKey);
		this.UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		this.DrefesSkills = dictionary.ConvertToEntityDictionary<DrefesSkill>(ValueKey.DrefesSkills);
		this.CardIdSpecialEffectsMap = dictionary.ConvertToEntity<CardIdSpecialEffectsMap>(ValueKey.CardIdSpecialEffectsMap);

		// ドレスアップスキルを結合
		foreach (var unit in this.Units)
		{
			// Only cards reached through each unit are linked, not the top-level UserCards list.
			// Null card slots are skipped, and a card whose id is missing from the map keeps
			// whatever DrefesSkill it had.
			foreach (var userCard in unit.UserCards)
			{
				if (userCard == null)
					continue;

				// The map is keyed by string, so an id of 15 is looked up as "15".
				if (this.DrefesSkills.ContainsKey(userCard.DrefesSkillId.ToString()))
				{
					userCard.DrefesSkill = this.DrefesSkills[userCard.DrefesSkillId.ToString()];
				}
			}
		}

		// If LazyAssetCodeKeys is still unset here, LazyAssetCodes becomes an empty list.
		if (LazyAssetCodeKeys == null)
		{
			this.LazyAssetCodes = new List<string>();
		}
		else
		{
			// ユーザーカードが表示にもつ「アセットコード」を遅延ロード対象にする
			this.LazyAssetCodes = this.UserCards.SelectMany(userCard => userCard.GetLazyAssetCodes(LazyAssetCodeKeys, null));
		}
	}

	#endregion
}
