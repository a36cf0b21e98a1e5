/*
 * Binds a unit to its list view model, starts loading its lazy assets, and passes the unit to the
 * stored click action when tapped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitButton : MonoBehaviour
{
    [SerializeField]
    private UnitForListViewModel viewModel;

    private UnitForList unit;
    private Action<UnitForList> onClick;

    public void Initialize(UnitForList unit, Dictionary<string, Asset> assetMap, Action<UnitForList> onClick)
    {
        this.unit = unit;
        this.onClick = onClick;

        viewModel.BindEntityToView(assetMap, unit);
        viewModel.LoadLazyAssets();
    }

    public void OnClickUnit()
    {
        // With a null action, a click does nothing.
        if (onClick != null)
        {
            onClick(unit);
        }
    }
}
