/*
 * Shows league details with two tabs, one for the league detail and one for the list of league
 * bonuses. onWillAppear fetches the detail response for the league id, stores it, switches in the
 * pre-battle preload list and then completes. onAppear wires the menu to the two tab handlers and
 * opens the detail tab, and each handler toggles which of the two views is active before filling
 * it from the stored response. The bonus tab builds one scroll item per bonus and focuses the item
 * for the user's current league rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesLeagueDetailController : AppPrefabController
{
    [SerializeField]
    private DrefesLeagueMenu drefesLeagueMenu;
    [SerializeField]
    private DrefesLeagueDetailView drefesLeagueDetailView;
    [SerializeField]
    private GameObject drefesLeagueBonusView;
    [SerializeField]
    private ListScrollView bonusListScrollView;
    [SerializeField]
    private DrefesLeagueBonusScrollViewItem bonusListScrollViewItemPrefab;

    /// <summary>
    /// Stored in onWillAppear and read by both tab setups, so neither setup may run before the
    /// server response has arrived.
    /// </summary>
    private DrefesLeagueDetailResponse response;

    public static string PrefabDirPath
    {
        get { return "Prefabs/DrefesLeague"; }
    }

    public static string PrefabName
    {
        get { return "DrefesLeagueDetailController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveBackstage; }
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        int drefesLeagueId = controllerParameter.GetValue<int>(ParameterKey.DrefesLeagueId);
        DrefesLeagueDetailRequest request = new DrefesLeagueDetailRequest(drefesLeagueId);
        CommunicateServerOnWillAppear(request, new Action<ServerResponse>((ServerResponse _response) =>
        {
            response = _response as DrefesLeagueDetailResponse;
            GameKit.Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeBattle, new Action<Dictionary<string, Asset>>((Dictionary<string, Asset> preloadAssetMap) =>
            {
                // Completion waits for both the server response and the preload switch.
                completion(GameKit.ControllerTransitionStatus.Completed);
            }), completion);
        }), completion);
    }

    public override void onAppear()
    {
        // The detail tab is the default; the menu callbacks only switch tabs.
        drefesLeagueMenu.Initialize(new Action(OnClickLeagueDetail), new Action(OnClickLeagueBonus));
        SetupLeagueDetailView();
    }

    private void SetupLeagueDetailView()
    {
        GameKit.UIUtil.TrySetActive(drefesLeagueDetailView, true);
        GameKit.UIUtil.TrySetActive(drefesLeagueBonusView, false);
        // NextLeagueBonus is passed here, while DrefesLeagueRivalsController passes null in this
        // position.
        drefesLeagueDetailView.Initialize(response.DrefesLeagueUser, response.NextLeagueBonus, response.HasNextLeague, response.IsTwicePoint, response.AssetDictionary);
    }

    private void SetupLeagueBonusView()
    {
        GameKit.UIUtil.TrySetActive(drefesLeagueDetailView, false);
        GameKit.UIUtil.TrySetActive(drefesLeagueBonusView, true);
        // Stays null when no bonus matches the user's rank, and the scroll view is then given no
        // focus widget.
        UIWidget currentRankWidget = null;
        List<UIWidget> widgets = new List<UIWidget>();
        // One item is created per bonus, in response order.
        foreach (DrefesLeagueBonus bonus in response.DrefesLeagueBonuses)
        {
            GameObject itemObject = GameKit.GameObjectUtil.CreateGameObject(bonusListScrollViewItemPrefab.gameObject, base.gameObject);
            DrefesLeagueBonusScrollViewItem item = itemObject.GetComponent<DrefesLeagueBonusScrollViewItem>();
            item.Initialize(response.DrefesLeagueUser, bonus, response.AssetDictionary);
            widgets.Add(itemObject.GetComponent<UIWidget>());
            // When several bonuses share the rank, the last one wins. With ranks [1, 2, 2] and a
            // user rank of 2, the third item is focused.
            if (bonus.LeagueRank == response.DrefesLeagueUser.LeagueRank)
            {
                currentRankWidget = itemObject.GetComponent<UIWidget>();
            }
        }
        bonusListScrollView.Initialize(widgets, currentRankWidget);
    }

    public void OnClickLeagueDetail()
    {
        SetupLeagueDetailView();
    }

    public void OnClickLeagueBonus()
    {
        SetupLeagueBonusView();
    }

    public class ParameterKey
    {
        public static readonly string DrefesLeagueId = "DrefesLeagueId";
    }
}
