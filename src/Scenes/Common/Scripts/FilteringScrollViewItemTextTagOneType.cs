/*
 * A filter row picking one tag from a popup. Tags are listed and matched by their Name, and the
 * matching FilteringTextTagMap key is stored in Selected and reported through OnSelect. The popup
 * only ever handles names, so tags sharing a name cannot be told apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FilteringScrollViewItemTextTagOneType : MonoBehaviour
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

        foreach (var filterigTextKeyValue in filteringOption.FilteringTextTagMap)
        {
            // Choices follow the map's enumeration order.
            choices.Add(filterigTextKeyValue.Value.Name);
        }

        selector.Initialize(choices, filteringOption.IsContainSelectAll, null, assetDictionary,
            (string _selected) =>
            {
                // Stays null when no tag has the picked name, such as for the select-all entry.
                Selected = null;
                foreach (var filteringText in filteringOption.FilteringTextTagMap)
                {
                    if (filteringText.Value.Name == _selected)
                    {
                        Selected = filteringText.Key;
                        // If two tags share a name, the first key enumerated wins.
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

        // Unknown ids are ignored. A known id selects its tag by name.
        if (filteringOption.FilteringTextTagMap.ContainsKey(id))
        {
            var choice = filteringOption.FilteringTextTagMap[id];
            selector.Select(choice.Name);
        }
    }

    public void OnClickPopup()
    {
        selector.ShowSelectList();
    }
}
