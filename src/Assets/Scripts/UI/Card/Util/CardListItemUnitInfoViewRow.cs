/*
 * One row of a card's unit info. It shows an icon for the unit category and a localized name for
 * the unit slot. Initialize maps the category to a sprite name and sizes the sprite to that atlas
 * entry's width and height. It then sets the label from a category and unit-type lookup, which
 * returns an empty string for any pair it does not cover.
 */
using UnityEngine;

public class CardListItemUnitInfoViewRow : MonoBehaviour
{
	[SerializeField]
	private UISprite unitType;

	[SerializeField]
	private UILabel unitName;

	public enum UnitCategory
	{
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no case and yields an empty sprite
		/// name and unit name.
		/// </summary>
		Quest = 1,
		QuestLocked,
		Drefes,
		DrefesLocked,
		LiveDance,
		LiveVocal,
		LivePerf
	}

	public void Initialize(UnitCategory unitCategory, Unit.UnitType unitType)
	{
		this.unitType.spriteName = UnitTypeSpriteName(unitCategory);
		// Resizes the sprite to the chosen atlas sprite's own size, because the icons can differ
		// in size.
		this.unitType.SetDimensions(this.unitType.GetAtlasSprite().width, this.unitType.GetAtlasSprite().height);
		GameKit.UIUtil.TrySetText(unitName, UnitName(unitCategory, unitType));
	}

	private string UnitTypeSpriteName(UnitCategory unitCategory)
	{
		switch (unitCategory)
		{
		case UnitCategory.Quest:
			return "img_card_produce";
		case UnitCategory.QuestLocked:
			return "img_card_produce_locked";
		case UnitCategory.Drefes:
			return "img_card_drefes";
		case UnitCategory.DrefesLocked:
			return "img_card_drefes_locked";
		case UnitCategory.LiveDance:
			return "img_card_live_da";
		case UnitCategory.LiveVocal:
			return "img_card_live_vo";
		case UnitCategory.LivePerf:
			return "img_card_live_pf";
		default:
			return string.Empty;
		}
	}

	private string UnitName(UnitCategory unitCategory, Unit.UnitType unitType)
	{
		switch (unitCategory)
		{
		case UnitCategory.Quest:
		case UnitCategory.QuestLocked:
		case UnitCategory.Drefes:
		case UnitCategory.DrefesLocked:
			// Quest and Drefes rows, locked or not, cover four unit slots. Any other unit type
			// falls through to the empty string.
			switch (unitType)
			{
			case Unit.UnitType.First:
				return AppLocalization.Dictionary.UnitLabel1;
			case Unit.UnitType.Second:
				return AppLocalization.Dictionary.UnitLabel2;
			case Unit.UnitType.Third:
				return AppLocalization.Dictionary.UnitLabel3;
			case Unit.UnitType.Fourth:
				return AppLocalization.Dictionary.UnitLabel4;
			}
			break;
		case UnitCategory.LiveDance:
		case UnitCategory.LiveVocal:
		case UnitCategory.LivePerf:
			// Live rows cover only three slots, so for example LiveVocal with Fourth gives an
			// empty name.
			switch (unitType)
			{
			case Unit.UnitType.First:
				return AppLocalization.Dictionary.LiveUnitUnitLabel1;
			case Unit.UnitType.Second:
				return AppLocalization.Dictionary.LiveUnitUnitLabel2;
			case Unit.UnitType.Third:
				return AppLocalization.Dictionary.LiveUnitUnitLabel3;
			}
			break;
		}
		return string.Empty;
	}
}
