/*
 * A filter row where the user fills several character slots, each a button that opens a modal
 * character picker. The chosen ids are not stored separately: Selected reads them back from the
 * buttons in slot order. A pick in the modal updates the slot, rebuilds the description text and
 * raises OnSelect. Select sets all slots from an id list and only rebuilds the description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FilteringScrollViewItemCharacterMultiType : MonoBehaviour
{
    [SerializeField]
    UILabel filteringName;
    [SerializeField]
    List<NullableCharacterButton> buttons;
    [SerializeField]
    UILabel description;

    public Action<FilteringOption> OnSelect;

    FilteringOption filteringOption;

    /// <summary>
    /// Empty slots are skipped, so slots [A, empty, B] give [A.Id, B.Id] and slot positions are
    /// lost.
    /// </summary>
    public List<int> Selected
    {
        get
        {
            var result = new List<int>();
            foreach (var button in buttons)
            {
                var character = button.Character;
                if (character != null)
                {
                    result.Add(character.Id);
                }
            }
            return result;
        }
    }

    public void Initialize(FilteringOption filteringOption, Dictionary<string, Asset> assetDictionary)
    {
        this.filteringOption = filteringOption;

        GameKit.UIUtil.TrySetText(filteringName, filteringOption.Name);

        // Every character of the option is offered, and this list is built once and shared by all
        // slot callbacks.
        var characters = new List<CharacterForList>(filteringOption.CharacterMap.Values);
        foreach (var button in buttons)
        {
            button.Initialize(
                assetDictionary,
                _character =>
                {
                    var view = this.ParentController().PresentModalView<SelectCharacterView>(
                        SelectCharacterView.Prefab,
                        LayerDefine.LayerDepth.ModalLayerL2,
                        true, true
                    );
                    // Only an occupied slot offers the second button, so an empty slot cannot be
                    // unset.
                    string secondButtonText = null;

                    if (_character != null)
                    {
                        secondButtonText = AppLocalization.Dictionary.UnsetSecondCharacterButtonLabel;
                    }

                    // The picker receives the current Selected list, which includes this slot's
                    // own character.
                    view.Initialize(AppLocalization.Dictionary.SelectCharacterTitle, characters, Selected, null, secondButtonText, assetDictionary);

                    view.AddOnCloseDelegate((UILayerView _layer) =>
                    {
                        var selectId = view.SelectedCharacterId;

                        // A null id means the modal closed without a choice: nothing changes and
                        // no event fires.
                        if (selectId != null)
                        {
                            // Id 0 clears the slot. Any other id is looked up directly in
                            // CharacterMap, so it must be a key there.
                            if (selectId.Value != 0)
                            {
                                button.Character = filteringOption.CharacterMap[selectId.Value];
                            }
                            else
                            {
                                button.Character = null;
                            }

                            UpdateDescription();

                            if (OnSelect != null)
                            {
                                OnSelect(filteringOption);
                            }
                        }
                    });
                }
            );
        }

        UpdateDescription();
    }

    /// <summary>
    /// Ids are applied by position: ids[i] goes to button i. Missing, out-of-range or unknown ids
    /// clear their slot. For example, [5] with three buttons fills the first slot with character 5
    /// if known and clears the other two.
    /// </summary>
    public void Select(List<int> ids)
    {
        // Before Initialize there is no option to look ids up in, so the call is ignored.
        if (filteringOption == null)
        {
            return;
        }

        int index = 0;
        foreach (var button in buttons)
        {
            CharacterForList character = null;

            if ((!ListUtil.IsNullOrEmpty(ids)) && (ListUtil.IsIndexInside(ids, index)))
            {
                var id = ids[index];
                if (filteringOption.CharacterMap.ContainsKey(id))
                {
                    character = filteringOption.CharacterMap[id];
                }
            }
            button.Character = character;

            index += 1;
        }

        UpdateDescription();
    }

    void UpdateDescription()
    {
        string characterListText = string.Empty;
        foreach (var button in buttons)
        {
            var character = button.Character;
            if (character != null)
            {
                // Each name is formatted and appended. If none are set, the "nothing" text is
                // shown; otherwise the joined names are wrapped in the outer format.
                characterListText += string.Format(AppLocalization.Dictionary.FindConditionStoryCharacterNameFormat, character.Name);
            }
        }

        if (string.IsNullOrEmpty(characterListText))
        {
            characterListText = AppLocalization.Dictionary.FindConditionStoryCharacterIsNothing;
        }
        else
        {
            characterListText = string.Format(AppLocalization.Dictionary.FindConditionStoryCharacterFormat, characterListText);
        }

        GameKit.UIUtil.TrySetText(description, characterListText);
    }
}
