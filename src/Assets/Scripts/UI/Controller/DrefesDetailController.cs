/*
 * Detail screen for one drefes. onWillAppear fetches the drefes, the rival users, and the user's
 * unit and ranking, then binds the unit and rank views. It then preloads the pre-battle assets and
 * sets the background before reporting completion. onAppear fills a scroll view with one button
 * per rival and adds a footer prompting a choice. Choosing a rival opens the confirm screen, and
 * changing the unit opens the unit screen; each is given a back action that reopens this screen
 * with the same drefes ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class DrefesDetailController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string DrefesId = "DrefesId";
    }

    public static string PrefabDirPath { get { return "Prefabs/Drefes"; } }
    public static string PrefabName { get { return "DrefesDetailController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMLiveBackstage; } }

    [SerializeField] private GKUIScrollView rivalsScrollView;
    [SerializeField] private DrefesRankView drefesRankView;
    [SerializeField] private UnitViewModel unitViewModel;
    [SerializeField] private SsAnimationAsset liveSpeakerAnimationAsset;

    List<User> rivalUsers;
    Drefes drefes;
    string selectedRivalUserId;
    Dictionary<string, Asset> assetDictionary;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Without a parameter the drefes ID defaults to 1; with one, the ID must be present under
        // DrefesId.
        int drefesId = 1;
        if (controllerParameter != null) {
            drefesId = controllerParameter.GetValue<int>(ParameterKey.DrefesId);
        }
        var request = new DrefesDetailRequest(drefesId);
        CommunicateServerOnWillAppear(request, (_response) => {
            DrefesDetailResponse response = _response as DrefesDetailResponse;
            drefes = response.Drefes;
            rivalUsers = response.RivalUsers;
            assetDictionary = response.AssetDictionary;
            unitViewModel.BindEntityToView(assetDictionary, response.Unit);
            // The rank type comes from the locally held user, while ranking, wins and losses come
            // from the response.
            drefesRankView.SetRankTypeIdAndRanking(Service<UserService>.SharedInstance.User.RankTypeId,
                response.Ranking, response.WinCount, response.LoseCount);
            Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, (preloadAssetMap) => {
                Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, (_asset) => {
                    SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                    completion(ControllerTransitionStatus.Completed);
                });
            }, completion);
        }, completion);
    }

    public override void onAppear()
    {
        SetupRivalScrollView();
        
        liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);
        var footerView = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
        footerView.Initialize(liveSpeakerAnimationAsset);
        footerView.MessageLabel.text = AppLocalization.Dictionary.DrefesDetailSelectRivalMessage;
    }

    #region EventAction
    public void OnClickChangeUnit()
    {
        var parameter = new ControllerParameter();
        // Going back rebuilds this screen through a fresh switch carrying drefes.Id, so it reloads
        // the same drefes rather than falling back to ID 1.
        parameter.BackKeyAction = () => {
            var parentParameter = new ControllerParameter();
            parentParameter.Add(DrefesDetailController.ParameterKey.DrefesId, drefes.Id);
            AppApplication.SwitchController<DrefesDetailController>(parentParameter);
        };
        AppApplication.SwitchController<DrefesUnitController>(parameter);
    }
    #endregion

    #region  ScrollView
    private void SetupRivalScrollView()
    {
        List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
        // One item is created per rival; with no rivals, the scroll view is initialized with an
        // empty list.
        foreach (User rivalUser in rivalUsers) {
            var gameObject = GameObjectUtil.CreateGameObject(rivalsScrollView.ScrollViewItemPrefab, this.gameObject);
            ButtonScrollViewItem item = gameObject.GetComponent<ButtonScrollViewItem>();
            var view = gameObject.GetComponent<DrefesRivalView>();
            view.SetRivalUser(rivalUser, assetDictionary);
            item.onClick = (_go) => {
                // The rival ID is read from the clicked item's view model, not taken from the loop
                // variable.
                string rivalUserId = _go.GetComponent<DrefesRivalViewModel>().RivalUser.Id;
                var parameter = new ControllerParameter();
                parameter.Add(DrefesConfirmController.ParameterKey.DrefesId, drefes.Id);
                parameter.Add(DrefesConfirmController.ParameterKey.RivalUserId, rivalUserId);
                // The back action from the confirm screen likewise reopens this screen for the
                // same drefes.
                parameter.BackKeyAction = () => {
                    var parentParameter = new ControllerParameter();
                    parentParameter.Add(DrefesDetailController.ParameterKey.DrefesId, drefes.Id);
                    AppApplication.SwitchController<DrefesDetailController>(parentParameter);
                };
                AppApplication.SwitchController<DrefesConfirmController>(parameter);
            };
            scrollViewItems.Add(item);
        }
        rivalsScrollView.Initialize(scrollViewItems);
    }
    #endregion
}
