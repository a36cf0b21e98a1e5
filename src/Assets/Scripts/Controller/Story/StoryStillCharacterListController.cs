/*
 * Lists characters as buttons in a grid scroll view. onWillAppear reads the focused character id
 * when parameters are given and loads the character list and its asset dictionary from the server.
 * onAppear builds one button per character and passes the one that matches the focused id to the
 * scroll view. Tapping a button switches to that character's still list, with a back-key action
 * that reopens this screen focused on the same character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class StoryStillCharacterListController : AppPrefabController
{
    public static class ParameterKey
    {
        public static readonly string FocusedCharacterId = "FocusedCharacterId";
    }

    [SerializeField]
    ListGridScrollView scrollView;
    [SerializeField]
    CharacterButtonSimple scrollViewItemPrefab;

    List<CharacterForList> characters;
    Dictionary<string, Asset> assets;

    /// <summary>
    /// Stays 1 when onWillAppear gets no parameter object; otherwise it is replaced by what
    /// GetValue returns for the key.
    /// </summary>
    int focusedCharacterId = 1;

    int pageCount;

    public static string PrefabDirPath { get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryStillCharacterListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
    {
        if (controllerParameter != null)
        {
            focusedCharacterId = controllerParameter.GetValue<int>(ParameterKey.FocusedCharacterId);
        }

        CommunicateServerOnWillAppear(new StoryStillCharacterListRequest(), (ServerResponse _response) =>
        {
            var response = _response as StoryStillCharacterListResponse;
            characters = response.Characters;
            assets = response.AssetDictionary;

            completion.Invoke(ControllerTransitionStatus.Completed);
        }, 
        completion);
    }

    public override void onAppear()
    {
        SetUpScrollView();
    }

    public void SetUpScrollView()
    {
        var items = new List<UIWidget>();

        // Stays null when no character has the focused id, and the scroll view then gets null as
        // its focus item.
        UIWidget focusItem = null;
        foreach (var character in characters) 
        {
            var item = CreateScrollViewItem(character);
            items.Add(item);

            if (character.Id == focusedCharacterId)
            {
                focusItem = item;
            }
        }

        scrollView.Initialize(items, focusItem);
    }

    UIWidget CreateScrollViewItem(CharacterForList character)
    {
        // Each button is created under this controller's game object and shares the one asset
        // dictionary.
        GameObject go = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, gameObject);
        CharacterButtonSimple item = go.GetComponent<CharacterButtonSimple>();

        item.Initialize(character, assets, (CharacterForList _character) => {
            var param = new ControllerParameter();
            param.Add(CharacterStillListController.ParameterKey.CharacterId, _character.Id);
            // Backing out of the still list rebuilds this screen with the tapped character as the
            // focus.
            param.BackKeyAction = () => {
                AppApplication.SwitchController<StoryStillCharacterListController>(new ControllerParameter(){
                    { StoryStillCharacterListController.ParameterKey.FocusedCharacterId, _character.Id }
                });
            };
            AppApplication.SwitchController<CharacterStillListController>(param);
        });

        return item.GetComponent<UIWidget>();
    }
}
