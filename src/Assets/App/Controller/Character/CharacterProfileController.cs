/*
 * Displays one character's profile: a scrollable list of all characters, numbered voice sample
 * buttons, a costume image toggle and a relationship view for the character's unit and groups.
 * onWillAppear fetches the profile for the passed id and stores the response and its assets, which
 * onAppear and every handler read later. Moving to another character, by list tap, arrow or
 * relationship view, switches to this controller again with the new id instead of updating the
 * current screen. Update polls the voice layer every frame to highlight whichever button's voice
 * is playing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using GameKit;


public class CharacterProfileController : AppPrefabController
{
    public static class ParameterKey
    {
        public static readonly string CharacterId = "CharacterId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Character"; }
    }

    public static string PrefabName
    {
        get { return "CharacterProfileController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    [SerializeField] private ListScrollView scrollView = null;
    [SerializeField] private CharacterButtonSimple scrollViewItemPrefab = null;
    [SerializeField] private List<CharacterViewModel> characterViewModels = null;
    [SerializeField] private UITexture characterTexture = null;
    [SerializeField] private UIButton changeCostumeButton = null;
    [SerializeField] private TabSwitchingPageView tabSwitchingPageView = null;
    [SerializeField] private List<CharacterProfilePlayVoiceButton> playVoiceButtons = null;
    [SerializeField] private TabBarItem relationshipTabBarItem = null;
    [SerializeField] private PopupTextSelector relationshipSelector = null;
    [SerializeField] private GameObject relationshipViewParent = null;
    [SerializeField] private ArrowButton arrowButton = null;
    [SerializeField] private CharacterProfileCharacterListTabView characterListTabView = null;
    
    /// <summary>
    /// Set in onWillAppear; all view setup and navigation read from it.
    /// </summary>
    private CharacterProfileResponse characterProfileResponse;
    private Dictionary<string, Asset> assets;
    private int paramCharacterId;
    /// <summary>
    /// False while the full texture is shown; OnClickChangeCostume flips it.
    /// </summary>
    private bool costumeChanged;
    /// <summary>
    /// The view currently shown for the selected relationship; it is destroyed and replaced on each
    /// selection.
    /// </summary>
    private CharacterProfileRelationshipView relationshipView;


    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        paramCharacterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);

        var request = new CharacterProfileRequest(paramCharacterId);

        // On failure the completion goes to the error path; on success the response is kept for
        // onAppear.
        CommunicateServerOnWillAppear(request,
            (_response) =>
            {
                this.characterProfileResponse = (CharacterProfileResponse)_response;
                this.assets = _response.AssetDictionary;
                completion(ControllerTransitionStatus.Completed);
            },
            completion
        );
    }

    public override void onAppear()
    {
        // Setting datas
        foreach (var viewModel in characterViewModels)
        {
            viewModel.BindEntityToView(assets, characterProfileResponse.Character);
        }
        // With no unit texture there is nothing to switch to, so the costume button is hidden.
        if(string.IsNullOrEmpty(characterProfileResponse.Character.CharacterProfileUnitTextureAssetCode))
        {
            changeCostumeButton.TrySetActive(false);
        }

        // Setting list
        SetUpScrollView();

        // Setting profiles
        tabSwitchingPageView.Initialize();

        // Setting voice buttons
        int i = 0;
        // Button labels are 1-based while i indexes the codes. Example: with two codes and four
        // buttons, buttons 0 and 1 show as 1 and 2 and the rest stay hidden.
        int displayVoiceIndex = 1;
        foreach (var playVoiceButton in playVoiceButtons)
        {
            // Each button is hidden first, so buttons beyond the end of the code list stay hidden.
            playVoiceButton.TrySetActive(false);
            if (ListUtil.IsIndexInside(characterProfileResponse.Character.ProfileVoiceAssetCodes, i))
            {
                playVoiceButton.TrySetActive(true);
                playVoiceButton.Initialize(displayVoiceIndex, characterProfileResponse.Character.ProfileVoiceAssetCodes[i]);
            }
            i++;
            displayVoiceIndex++;
        }

        // Setting relationships
        SetUpRelationshipSelector();

        // Setting arrows
        arrowButton.Initialize(OnClickPrevCharacter, OnClickNextCharacter);
        // The arrow state is driven by the current character's position among the list keys and by
        // the list size.
        arrowButton.UpdateByIndex(CharacterIndexOfCharacterIds(), characterProfileResponse.CharacterMapForList.Count);

        // Setting tabs
        characterListTabView.Initialize(false);
    }

    public override void OnDisappear()
    {
        // Stops any voice sample still playing when leaving the screen.
        Service<AudioPlayService>.SharedInstance.Stop(AudioPlayService.AudioLayerType.Voice);
    }

    /// <summary>
    /// Polls every frame. A button is highlighted only while its own code plays on the voice layer,
    /// and a button without a code is never highlighted.
    /// </summary>
    void Update()
    {
        // Is highlighting voice button?
        foreach (var playVoiceButton in playVoiceButtons)
        {
            var assetCode = playVoiceButton.VoiceAssetCode;
            if (assetCode != null && Service<AudioPlayService>.SharedInstance.IsPlaying(
                    AudioPlayService.AudioLayerType.Voice,
                    assetCode,
                    false))
            {
                playVoiceButton.SetNowPlaying(true);
            }
            else
            {
                playVoiceButton.SetNowPlaying(false);
            }
        }
    }

    private void SetUpScrollView()
    {
        var loopScrollViewItems = new List<UIWidget>();
        UIWidget currentSelectableObject = null;
        // One item per list entry. The item whose key equals the requested id becomes the initial
        // selection, or null if none matches.
        foreach (var pair in characterProfileResponse.CharacterMapForList)
        {
            var item = CreateScrollViewItem(pair.Value);
            loopScrollViewItems.Add(item);
            if (pair.Key == paramCharacterId)
            {
                currentSelectableObject = item;
            }
        }
        scrollView.Initialize(loopScrollViewItems, currentSelectableObject);
    }

    private UIWidget CreateScrollViewItem(CharacterForList character)
    {
        // Each item is instantiated under the scroll view and wired to OnClickCharacter.
        var obj = scrollViewItemPrefab.gameObject.CreateGameObject(scrollView.gameObject);
        var button = obj.GetComponent<CharacterButtonSimple>();
        button.Initialize(character, assets, this.OnClickCharacter);
        return obj.GetComponent<UIWidget>();
    }

    private void SetUpRelationshipSelector()
    {
        // The unit, when present, comes first, followed by the groups in response order.
        var selectableValues = new List<string>();
        var unit = characterProfileResponse.Unit;
        if (unit != null)
        {
            selectableValues.Add(unit.Name);
        }
        foreach (var characterGroup in characterProfileResponse.CharacterGroups)
        {
            selectableValues.Add(characterGroup.Name);
        }

        // Both controls start hidden and are shown only when there is at least one option.
        relationshipTabBarItem.TrySetActive(false);
        relationshipSelector.TrySetActive(false);

        if (!selectableValues.IsNullOrEmpty())
        {
            relationshipTabBarItem.TrySetActive(true);
            relationshipSelector.TrySetActive(true);
            relationshipSelector.Initialize(selectableValues, false, null, assets, (_selected) =>
            {
                var obj = CharacterProfileRelationshipView.Prefab.CreateGameObject(relationshipViewParent);
                var newRelationshipView = obj.GetComponent<CharacterProfileRelationshipView>();
                // A selection matching the unit name builds the unit view. Otherwise the group
                // with that name is found, so a group that shares the unit's name is never
                // reached.
                if (unit != null && unit.Name == _selected)
                {
                    newRelationshipView.Initialize(
                        characterProfileResponse.Character,
                        characterProfileResponse.CharacterMapForList,
                        characterProfileResponse.Unit,
                        characterProfileResponse.UnitCharacterIds,
                        assets,
                        this.OnClickCharacter);
                } else
                {
                    var characterGroup = characterProfileResponse.CharacterGroups.Find((group) => { return group.Name == _selected; });
                    newRelationshipView.Initialize(
                        characterProfileResponse.Character,
                        characterProfileResponse.CharacterMapForList,
                        characterGroup,
                        assets,
                        this.OnClickCharacter);
                }
                // The old view is destroyed only after the new one has been built and initialized.
                if (relationshipView != null)
                {
                    Destroy(relationshipView.gameObject);
                }
                relationshipView = newRelationshipView;
            });
            // Selects the first option up front, which is the unit when one exists.
            relationshipSelector.Select(selectableValues[0]);
        }
    }

    private void OnClickCharacter(CharacterForList character)
    {
        // Tapping the character already shown does nothing.
        if (character.Id != characterProfileResponse.Character.Id)
        {
            LoadCharacter(character.Id);
        }
    }

    public void OnClickNextCharacter()
    {
        // Example: with the current character at index 2 this loads index 3; at the last index
        // LoadCharacterByIndex ignores the request.
        var nextIndex = CharacterIndexOfCharacterIds() + 1;
        LoadCharacterByIndex(nextIndex);
    }

    public void OnClickPrevCharacter()
    {
        var prevIndex = CharacterIndexOfCharacterIds() - 1;
        LoadCharacterByIndex(prevIndex);
    }

    public void OnClickCharacterDetail()
    {
        var param = CreateControllerParameterAddedReturnAction();
        param.Add(CharacterDetailController.ParameterKey.CharacterId, characterProfileResponse.Character.Id);
        AppApplication.SwitchController<CharacterDetailController>(param);
    }

    public void OnClickChangeCostume()
    {
        // costumeChanged starts false, so the first click shows the unit texture and the next
        // click restores the full texture.
        if (costumeChanged)
        {
            characterTexture.TrySetTexture(assets, characterProfileResponse.Character.CharacterProfileFullTextureAssetCode);
        }
        else
        {
            characterTexture.TrySetTexture(assets, characterProfileResponse.Character.CharacterProfileUnitTextureAssetCode);
        }
        costumeChanged = !costumeChanged;
    }

    public void OnClickRelationshipSelector()
    {
        relationshipSelector.ShowSelectList();
    }

    private int CharacterIndexOfCharacterIds()
    {
        // Position of the current character among the list keys, or -1 if it is absent. In that
        // case next loads index 0 and previous is ignored.
        var characterIds = new List<int>(characterProfileResponse.CharacterMapForList.Keys);
        return characterIds.IndexOf(characterProfileResponse.Character.Id);
    }

    private void LoadCharacterByIndex(int index)
    {
        // Out-of-range indexes are ignored, so the arrows stop at both ends.
        if (index < 0 || characterProfileResponse.CharacterMapForList.Count <= index)
        {
            return;
        }
        var characterId = characterProfileResponse.CharacterMapForList.FindKeyByIndex(index);
        LoadCharacter(characterId);
    }

    private void LoadCharacter(int characterId)
    {
        // Switches to CharacterProfileController with only the new id as its parameter.
        AppApplication.SwitchController<CharacterProfileController>(new ControllerParameter
        {
            { CharacterProfileController.ParameterKey.CharacterId, characterId }
        });
    }
}
