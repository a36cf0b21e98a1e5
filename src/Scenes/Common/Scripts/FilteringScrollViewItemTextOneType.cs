/*
 * A filter row picking one text option from a popup. The choices are the values of
 * FilteringTextMap in the map's enumeration order, and a pick is mapped back to its key by
 * scanning the map for an entry with the same text. The key is stored in Selected and reported
 * through OnSelect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FilteringScrollViewItemTextOneType : MonoBehaviour
{
    [SerializeField]
    UILabel filteringName;

    [SerializeField]
    PopupTextSelector selector;

    public Action<FilteringOption> OnSelect;

    public int? Selected { get; private set; }

    FilteringOption filteringOption;

    public void Initialize(FilteringOption filteringOption, Dictionary<string, Asset> assetDictionary)
    {
        this.filteringOption = filteringOption;

        GameKit.UIUtil.TrySetText(filteringName, filteringOption.Name);

        var choices = new List<string>();

        foreach (var filterigTextKeyValue in filteringOption.FilteringTextMap)
        {
            choices.Add(filterigTextKeyValue.Value);
        }

        selector.Initialize(choices, filteringOption.IsContainSelectAll, null, assetDictionary,
            (string _selected) =>
            {
                // Stays null when no entry has the picked text, such as for the select-all entry.
                Selected = null;
                foreach (var filteringText in filteringOption.FilteringTextMap)
                {
                    if (filteringText.Value == _selected)
                    {
                        Selected = filteringText.Key;
                        // If two keys share a text, the first one enumerated wins.
                        break;
                    }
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
        if (filteringOption.FilteringTextMap.ContainsKey(id))
        {
            var choice = filteringOption.FilteringTextMap[id];
            selector.Select(choice);
        }
    }

    public void OnClickPopup()
    {
        selector.ShowSelectList();
    }
}
