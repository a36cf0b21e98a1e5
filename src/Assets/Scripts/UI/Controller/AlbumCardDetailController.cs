/*
 * Shows one album card. It reads a card ID from the controller parameter and asks the server for
 * that card's details. It then hands the returned card and assets to the card view model and the
 * title view before reporting the transition complete. Its button opens the character detail
 * screen for the card's character, with a return action added to the parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using System;

public class AlbumCardDetailController : AppPrefabController
{
    public class ParameterKey
    {
        /// <summary>
        /// The key is the type name of UserCard, so callers must add the card ID under that exact
        /// string; onWillAppear reads it back as an int.
        /// </summary>
        public static readonly string CardID = typeof(UserCard).Name;
    }

    public static string PrefabDirPath { get { return "Prefabs/Card"; } }
    public static string PrefabName { get { return "AlbumCardDetailController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField] private CardViewModel cardViewModel;
    [SerializeField] private CardDetailTitle cardDetailTitle;
    [SerializeField] private UIButton characterRoomButton;

    private ControllerParameter controllerParameter;
    private AlbumCardDetailResponse response;
    private Dictionary<string, Asset> assets;
    private UserCard card;
    private UserAlbumCard userAlbumCard;
    private GrowthTotalPoint growthTotalPoint;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        this.controllerParameter = controllerParameter;
        var request = new AlbumCardDetailRequest(controllerParameter.GetValue<int>(ParameterKey.CardID));
        CommunicateServerOnWillAppear(request, (serverResponse) => {
            response = serverResponse as AlbumCardDetailResponse;
            assets = response.AssetDictionary;
            card = response.UserCard;

            cardViewModel.AssetDictionary = assets;
            cardViewModel.UserCard = card;
            cardDetailTitle.UpdateView(card);
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
    }

    public void OnClickCharacterDetail()
    {
        var parameter = CreateControllerParameterAddedReturnAction();
        var character = new Character();
        // card is assigned only in the onWillAppear response callback, so this handler relies on
        // that load having finished.
        character.Id = card.CharacterId;
        parameter.Add(CharacterDetailController.ParameterKey.CharacterId, card.CharacterId);
        AppApplication.SwitchController<CharacterDetailController>(parameter);
    }
}
