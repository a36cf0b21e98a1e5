/*
 * Panel listing the live units. Initialize stores the button callbacks, fills one view per live
 * slot and shows the total idol-type points. UpdateUnitSkills refreshes only each slot's skill
 * display from a new map. The button handlers forward to the stored callbacks, so Initialize must
 * run before any click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* ライブ出撃用ユニットウィンドウ */
public class LiveUnitPanel : MonoBehaviour
{
	[SerializeField]
	List<LiveUnitView> unitViews;

	[SerializeField]
	UILabel totalValue;

	private Action onClickAuto;
	private Action<Action> onClickSave;
	private Action<Unit.UnitType> onClickEdit;

	public void Initialize(Dictionary<Unit.UnitType, Unit> unitTypeUnitMap, IdolType idolType, Dictionary<string, Asset> assetDictionary, Action onClickAuto, Action<Action> onClickSave, Action<Unit.UnitType> onClickEdit)
	{
		this.onClickAuto = onClickAuto;
		this.onClickSave = onClickSave;
		this.onClickEdit = onClickEdit;

		SetUnits(unitTypeUnitMap, idolType, assetDictionary);
		SetInfo(unitTypeUnitMap);
	}

	void SetUnits(Dictionary<Unit.UnitType, Unit> unitTypeUnitMap, IdolType idolType, Dictionary<string, Asset> assetDictionary)
	{
		// Slot i reads the UnitType whose value is i + 1, and a type missing from the map gives
		// the view a null unit. unitViews needs at least Unit.CountPerType.Live entries.
		for (int i = 0; i < Unit.CountPerType.Live; i++)
		{
			Unit unit = null;
			Unit.UnitType unitType = (Unit.UnitType)(i + 1);
			if (unitTypeUnitMap.ContainsKey(unitType))
			{
				unit = unitTypeUnitMap[unitType];
			}
			unitViews[i].Initialize(unit, idolType, assetDictionary);
		}
	}

	public void UpdateUnitSkills(Dictionary<Unit.UnitType, Unit> unitTypeUnitMap)
	{
		for (int i = 0; i < Unit.CountPerType.Live; i++)
		{
			Unit unit = null;
			Unit.UnitType unitType = (Unit.UnitType)(i + 1);
			if (unitTypeUnitMap.ContainsKey(unitType))
			{
				unit = unitTypeUnitMap[unitType];
			}
			unitViews[i].UpdateUnitSkill(unit);
		}
	}

	void SetInfo(Dictionary<Unit.UnitType, Unit> unitTypeUnitMap)
	{
		int total = 0;
		foreach (KeyValuePair<Unit.UnitType, Unit> item in unitTypeUnitMap)
		{
			// Sums the points of every unit in the map.
			total += item.Value.IdolTypePoint();
		}

		// A total of 0, including the total for an empty map, shows "---" instead of a number.
		if (total == 0)
		{
			totalValue.text = "---";
		}
		else
		{
			totalValue.text = TextUtil.NumberFormat(total);
		}
	}

	public void OnClickAutoButton()
	{
		onClickAuto();
	}

	public void OnClickSaveButton()
	{
		// Save is raised with no follow-up action.
		onClickSave(null);
	}

	public void OnClickEditButton1()
	{
		onClickEdit(Unit.UnitType.First);
	}

	public void OnClickEditButton2()
	{
		onClickEdit(Unit.UnitType.Second);
	}

	public void OnClickEditButton3()
	{
		onClickEdit(Unit.UnitType.Third);
	}
}
