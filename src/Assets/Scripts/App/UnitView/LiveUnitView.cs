/*
 * Shows a unit's cards as a row of icons, plus its formatted point total and a label saying how
 * many unit skills take effect. Initialize rebuilds the card icons from the prefab, fills in the
 * total, then refreshes the skill label. UpdateUnitSkill can also be called on its own later to
 * refresh only that label. A null unit is accepted: every slot renders blank, the total reads
 * "---" and the skill count is zero.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class LiveUnitView : MonoBehaviour
{
    [SerializeField]
    private UILabel totalValue;

    [SerializeField]
    private UnitCardIcon unitCardPrefab;

    /// <summary>標準座標的配置(X)</summary>
    private List<float> unitCardPositionX = new List<float>() { -110.0f, -35.0f, 40.0f, 115.0f, 190.0f };

    /// <summary>
    /// Icons made by the last SetCards call, kept so the next call can destroy them before it
    /// builds a new row.
    /// </summary>
    private List<UnitCardIcon> unitCards;

    [SerializeField]
    private UILabel unitSkillHappenLabel;

    [SerializeField]
    private UIButton unitSkillDetailButton;

    public void Initialize(Unit unit, IdolType idolType, Dictionary<string, Asset> assetDictionary)
    {
        SetCards(unit, idolType, assetDictionary);

        if (unit == null)
        {
            this.totalValue.text = "---";
        }
        else
        {
            this.totalValue.text = TextUtil.NumberFormat(unit.IdolTypePoint());
        }

        UpdateUnitSkill(unit);
    }

    public void UpdateUnitSkill(Unit unit)
    {
        if (unitSkillHappenLabel != null)
        {
            // A null unit counts as zero, so it falls through to the not-effective text.
            int cnt = (unit == null) ? 0 : unit.HappeningSkillsCount();
            if (cnt > 0)
            {
                unitSkillHappenLabel.text = string.Format(AppLocalization.Dictionary.UnitSkillEffectiveLabel, cnt);
            }
            else
            {
                unitSkillHappenLabel.text = AppLocalization.Dictionary.UnitSkillNotEffectiveLabel;
            }
        }
    }

    private void SetCards(Unit unit, IdolType idolType, Dictionary<string, Asset> assetDictionary)
    {
        // すでにカードが作成されている場合は破棄
        if (unitCards != null)
        {
            foreach (UnitCardIcon card in unitCards)
            {
                Destroy(card.gameObject);
            }
        }

        this.unitCards = new List<UnitCardIcon>();
        // Slot i sits at unitCardPositionX[i], all at y = 6; for example slot 0 is at x = -110 and
        // slot 2 at x = 40, with slots 75 apart.
        for (int i = 0; i < UnitConstants.CardsCount; i++)
        {
            UnitCardIcon unitCardIcon = GameObjectUtil.CreateGameObject(this.unitCardPrefab.gameObject, this.gameObject).GetComponent<UnitCardIcon>();
            unitCardIcon.transform.localPosition = new Vector3(this.unitCardPositionX[i], 6.0f, 0.0f);
            // Slots past the unit's card count, or every slot when the unit is null, get a blank
            // icon.
            if (unit == null || i >= unit.UserCards.Count)
            {
                unitCardIcon.Initialize(null, false, idolType, assetDictionary);
            }
            else
            {
                // Only the first slot shows the leader mark, and only when it holds a card.
                unitCardIcon.Initialize(unit.UserCards[i], ((i == 0) && unit.UserCards[i] != null), idolType, assetDictionary);
            }

            unitCards.Add(unitCardIcon);
        }
    }
}
