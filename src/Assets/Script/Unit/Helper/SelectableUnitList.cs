/*
 * Keeps two positions in one list of units, the unit in use and the selected unit, and each moves
 * on its own. The constructor turns one-based UnitType values into indices and resets any index
 * past the end to 0. Later moves ignore requests out of range, so both indices stay valid while
 * the list is non-empty.
 */
using System;
using System.Collections.Generic;

public class SelectableUnitList
{
    public SelectableUnitList(List<Unit> units, Unit.UnitType initialUseUnitType, Unit.UnitType selectedUnitType = Unit.UnitType.First)
    {
        this.units = units;
        // Only values past the end are reset. For example, a type of 3 with two units gives index
        // 2, which becomes 0. An empty list leaves both indices at their computed values, and
        // Selected or UseUnit would then throw.
        useUnitIndex = (int)initialUseUnitType - 1;
        if (useUnitIndex >= this.units.Count)
        {
            useUnitIndex = 0;
        }

        selectedUnitIndex = (int)selectedUnitType - 1;
        if (selectedUnitIndex >= this.units.Count)
        {
            selectedUnitIndex = 0;
        }
    }
    
    public int Count
    {
        get { return units.Count; }
    }

    public int UseIndex
    {
        get { return useUnitIndex; }
    }

    public int SelectedIndex
    {
        get { return selectedUnitIndex; }
    }
    
    public Unit Selected
    {
        get { return units[selectedUnitIndex]; }
    }

    public Unit UseUnit
    {
        get { return units[useUnitIndex]; }
    }
    
    public bool HasNext
    {
        get { return selectedUnitIndex + 1 < units.Count; }
    }
    
    public bool HasPrevious
    {
        get { return selectedUnitIndex > 0; }
    }
    
    /// <summary>
    /// Next and Previous stop at the ends instead of wrapping.
    /// </summary>
    public void Next()
    {
        if (HasNext)
        {
            ++selectedUnitIndex;
        }
    }
    
    public void Previous()
    {
        if (HasPrevious)
        {
            --selectedUnitIndex;
        }
    }
    
    /// <summary>
    /// An index out of range leaves the selection unchanged.
    /// </summary>
    public void Select(int index)
    {
        if (index >= 0 && index < units.Count)
        {
            selectedUnitIndex = index;
        }
    }

    public void SetUseUnit(int index)
    {
        if (index >= 0 && index < units.Count)
        {
            useUnitIndex = index;
        }
    }
    
    /// <summary>
    /// Holds the caller's list itself, so changes the caller makes to it alter Count and the valid
    /// index range.
    /// </summary>
    List<Unit> units;
    int selectedUnitIndex;
    int useUnitIndex;
}
