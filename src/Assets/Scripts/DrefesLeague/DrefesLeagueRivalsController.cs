/*
 * Lists the rivals of a league and leads to the rival detail, unit change and league detail
 * screens. onWillAppear switches in the pre-battle preloads and sets the background. It then
 * reuses a rivals response passed in the parameters, or requests one from the server by league id
 * when none is passed. onAppear binds the unit and league detail, builds one scroll item per rival
 * and sets the footer message, adding the free battle count when some remain, and shows any app
 * message once. Tapping a rival opens its detail only when the unit has no empty card slot, and
 * the back action from there returns here with the same response.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesLeagueRivalsController : AppPrefabController
{
    [SerializeField]
    private ListScrollView rivalScrollView;
    [SerializeField]
    private DrefesLeagueRivalScrollViewItem rivalScrollViewItemPrefab;
    [SerializeField]
    private UnitViewModel unitViewModel;
    [SerializeField]
    private DrefesLeagueDetailView drefesLeagueDetailView;

    private DrefesLeagueRivalsResponse response;
    private SsAnimationAsset liveSpeakerAnimationAsset;

    public static string PrefabDirPath
    {
        get { return "Prefabs/DrefesLeague"; }
    }

    public static string PrefabName
    {
        get { return "DrefesLeagueRivalsController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveBackstage; }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        // The id is used only when no response is passed in, and the back actions below pass only
        // this id.
        int drefesLeagueId = controllerParameter.GetValue<int>(ParameterKey.DrefesLeagueId);
        GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, new Action<Dictionary<string, Asset>>((Dictionary<string, Asset> preloadAssetMap) =>
        {
            GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, new Action<Asset>((Asset _asset) =>
            {
                SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                // The back action set in SetupRivalScrollView passes the response in, so returning
                // from a rival's detail does not request the list again.
                response = controllerParameter.GetValue<DrefesLeagueRivalsResponse>(ParameterKey.DrefesLeagueRivalsResponse);
                if (response == null)
                {
                    DrefesLeagueRivalsRequest request = new DrefesLeagueRivalsRequest(drefesLeagueId);
                    CommunicateServerOnWillAppear(request, new Action<ServerResponse>((ServerResponse _response) =>
                    {
                        response = _response as DrefesLeagueRivalsResponse;
                        completion(GameKit.ControllerTransitionStatus.Completed);
                    }), completion);
                }
                else
                {
                    completion(GameKit.ControllerTransitionStatus.Completed);
                }
            }));
        }), completion);
    }

    public override void onAppear()
    {
        unitViewModel.BindEntityToView(response.AssetDictionary, response.Unit);
        // Passing null for the next league bonus leaves that part out here, unlike in
        // DrefesLeagueDetailController.
        drefesLeagueDetailView.Initialize(response.DrefesLeagueUser, null, response.HasNextLeague, response.IsTwicePoint, response.AssetDictionary);
        SetupRivalScrollView();

        liveSpeakerAnimationAsset = new SsAnimationAsset();
        liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);
        LiveFooterView footerView = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
        string message = AppLocalization.Dictionary.DrefesDetailSelectRivalMessage;
        // With 3 free battles left, the formatted text for 3 is appended to the base message; with
        // 0, the base message is shown alone.
        if (response.RemainingFreeBattleCount > 0)
        {
            message += string.Format(AppLocalization.Dictionary.DrefesLeagueFreeLpMessageFormat, response.RemainingFreeBattleCount);
        }
        footerView.MessageLabel.text = message;
        footerView.Initialize(liveSpeakerAnimationAsset, true);

        if (response.AppMessage != null)
        {
            ShowDialogView(response.AppMessage, null, null, null, true, false, false);
            // Cleared on the response object itself, so when the same response is passed back from
            // the rival detail the dialog does not appear again.
            response.AppMessage = null;
        }
    }

    public void OnClickChangeUnit()
    {
        // Back from the unit screen passes only the league id, so the rivals list is fetched again
        // and reflects any changed unit.
        AppApplication.SwitchController<DrefesUnitController>(new GameKit.ControllerParameter()
        {
            BackKeyAction = new Action(() =>
            {
                AppApplication.SwitchController<DrefesLeagueRivalsController>(new GameKit.ControllerParameter()
                {
                    { ParameterKey.DrefesLeagueId, response.DrefesLeague.Id }
                });
            })
        });
    }

    private void SetupRivalScrollView()
    {
        List<UIWidget> widgets = new List<UIWidget>();
        foreach (DrefesLeagueUser rivalUser in response.RivalDrefesLeagueUsers)
        {
            GameObject itemObject = GameKit.GameObjectUtil.CreateGameObject(rivalScrollViewItemPrefab.gameObject, base.gameObject);
            DrefesLeagueRivalScrollViewItem item = itemObject.GetComponent<DrefesLeagueRivalScrollViewItem>();
            item.Initialize(rivalUser, response.AssetDictionary, new Action<DrefesLeagueUser>((DrefesLeagueUser _drefesUser) =>
            {
                // Any empty card slot in the unit blocks the battle and shows a dialog in its
                // place.
                if (response.Unit.UserCards.Contains(null))
                {
                    ShowDialogView(AppLocalization.Dictionary.DrefesUnitNotFullMessage, null, null, null, true, false, false);
                }
                else
                {
                    GameKit.ControllerParameter parameter = new GameKit.ControllerParameter();
                    parameter.Add(DrefesLeagueRivalDetailController.ParameterKey.DrefesLeagueRivalsResponse, response);
                    parameter.Add(DrefesLeagueRivalDetailController.ParameterKey.RivalDrefesLeagueUser, _drefesUser);
                    // Going forward uses a mini loading view and keeps stopped audio assets, while
                    // the back action below reuses this response and shows no loading view.
                    parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
                    parameter.BackKeyAction = new Action(() =>
                    {
                        AppApplication.SwitchController<DrefesLeagueRivalsController>(new GameKit.ControllerParameter()
                        {
                            { ParameterKey.DrefesLeagueRivalsResponse, response },
                            { AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true }
                        }, false, Loading.LoadingViewType.None);
                    });
                    AppApplication.SwitchController<DrefesLeagueRivalDetailController>(parameter, false, Loading.LoadingViewType.Mini);
                }
            }));
            widgets.Add(itemObject.GetComponent<UIWidget>());
        }
        // No widget is given as focus for the rivals list.
        rivalScrollView.Initialize(widgets, null);
    }

    public void OnClickLeagueDetailButton()
    {
        GameKit.ControllerParameter parameter = new GameKit.ControllerParameter();
        // The detail screen fetches by league id, and its back action again passes only the id, so
        // the rivals list is requested anew.
        parameter.Add(DrefesLeagueDetailController.ParameterKey.DrefesLeagueId, response.DrefesLeague.Id);
        parameter.BackKeyAction = new Action(() =>
        {
            AppApplication.SwitchController<DrefesLeagueRivalsController>(new GameKit.ControllerParameter()
            {
                { ParameterKey.DrefesLeagueId, response.DrefesLeague.Id }
            });
        });
        AppApplication.SwitchController<DrefesLeagueDetailController>(parameter);
    }

    /// <summary>
    /// DrefesLeagueId drives a server fetch, while DrefesLeagueRivalsResponse, when present,
    /// replaces that fetch.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string DrefesLeagueId = "DrefesLeagueId";
        public static readonly string DrefesLeagueRivalsResponse = "DrefesLeagueRivalsResponse";
    }
}
