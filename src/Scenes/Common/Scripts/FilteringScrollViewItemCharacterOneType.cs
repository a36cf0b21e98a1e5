/*
 * A filter row choosing at most one character from a popup. The chosen character's CharacterMap
 * key goes into Selected, and every choice is reported through OnSelect with this row's option.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FilteringScrollViewItemCharacterOneType : MonoBehaviour
{
    [SerializeField]
    UILabel filteringName;

    [SerializeField]
    PopupCharacterForListSelector selector;

    public Action<FilteringOption> OnSelect;

    public int? Selected { get; private set; }

    FilteringOption filteringOption;

    public void Initialize(FilteringOption filteringOption, Dictionary<string, Asset> assetDictionary)
    {
        this.filteringOption = filteringOption;

        GameKit.UIUtil.TrySetText(filteringName, filteringOption.Name);

        // The popup offers the map's values in its enumeration order.
        var choices = new List<CharacterForList>(filteringOption.CharacterMap.Values);

        selector.Initialize(choices, filteringOption.IsContainSelectAll, null, assetDictionary,
            (CharacterForList _selected) =>
            {
                // A choice that is not a value in the map, null included, leaves Selected null.
                Selected = null;
                if (filteringOption.CharacterMap.ContainsValue(_selected))
                {
                    // The key is recovered by a reverse lookup from the chosen character.
                    Selected = DictionaryUtil.FindKeyByValue(filteringOption.CharacterMap, _selected);
                }

                if (OnSelect != null)
                {
                    OnSelect(filteringOption);
                }
            }
        );

        // With a select-all entry, the popup starts on null rather than on a character.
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
        if (filteringOption.CharacterMap.ContainsKey(id))
        {
            var character = filteringOption.CharacterMap[id];
            selector.Select(character);
        }
    }

    public void OnClickPopup()
    {
        selector.ShowSelectList();
    }
}
