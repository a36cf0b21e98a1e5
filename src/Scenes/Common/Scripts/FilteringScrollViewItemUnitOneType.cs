/*
 * A filter row choosing one unit from a popup. The chosen unit's UnitMap key goes into Selected,
 * and every choice is reported through OnSelect with this row's option.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FilteringScrollViewItemUnitOneType : MonoBehaviour
{
    [SerializeField]
    UILabel filteringName;

    [SerializeField]
    PopupUnitSelector selector;

    public Action<FilteringOption> OnSelect;

    public int? Selected { get; private set; }

    FilteringOption filteringOption;

    public void Initialize(FilteringOption filteringOption, Dictionary<string, Asset> assetDictionary)
    {
        this.filteringOption = filteringOption;

        GameKit.UIUtil.TrySetText(filteringName, filteringOption.Name);

        // The popup offers the map's values in its enumeration order.
        var choices = new List<Unit>(filteringOption.UnitMap.Values);

        selector.Initialize(choices, filteringOption.IsContainSelectAll, null, assetDictionary,
            (Unit _selected) =>
            {
                // A choice that is not a value in the map, null included, leaves Selected null.
                Selected = null;
                if (filteringOption.UnitMap.ContainsValue(_selected))
                {
                    // The key is recovered by a reverse lookup from the chosen unit.
                    Selected = DictionaryUtil.FindKeyByValue(filteringOption.UnitMap, _selected);
                }

                if (OnSelect != null)
                {
                    OnSelect(filteringOption);
                }
            }
        );

        // With a select-all entry, the popup starts on null.
        if (filteringOption.IsContainSelectAll)
        {
            selector.Select(null);
        }
    }

    public void Select(int id)
    {
        if (filteringOption == null)
        {
            return;
        }

        // Unknown ids are ignored and the current choice stays.
        if (filteringOption.UnitMap.ContainsKey(id))
        {
            var unit = filteringOption.UnitMap[id];
            selector.Select(unit);
        }
    }

    public void OnClickPopup()
    {
        selector.ShowSelectList();
    }
}
