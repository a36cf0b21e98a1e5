/*
 * Lists the teams from the server in a scroll view and opens the detail screen for a tapped team.
 * onWillAppear stores the fetched list in teams, and onAppear builds one scroll item per team from
 * it. Each item's click handler passes its team to TeamDetailController and sets a back action
 * that returns to this menu. Creating a team opens an edit view. When that view closes, the list
 * is fetched again and the scroll view is rebuilt from the shared teams field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チームメインメニュー画面
/// </summary>
public class TeamMenuController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Team"; } }
    public static string PrefabName { get { return "TeamMenuController"; } }

    [SerializeField]
    private GameKit.GKUIScrollView scrollView;

    private List<Team> teams;

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        var request = new TeamListRequest();
        CommunicateServerOnWillAppear(request, delegate (ServerResponse _response)
        {
            TeamListResponse response = (TeamListResponse)_response;
            // The whole list is replaced. SetUpScrollView iterates teams with foreach, so a null
            // list there would throw.
            teams = response.Teams;

            // Completion is reported only after teams is set, so onAppear always builds from the
            // fetched list.
            completion(GameKit.ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        SetUpScrollView();
    }
    private void SetUpScrollView()
    {
        var items = new List<ScrollViewItem>();
        foreach (Team team in teams)
        {
            items.Add(CreateStoryScrollViewItem(team));
        }

        // The scroll view receives the whole item list in one call. This same method is reused to
        // rebuild the view after a team is created.
        scrollView.Initialize(items, 0);
    }

    private ScrollViewItem CreateStoryScrollViewItem(Team team)
    {
        GameObject itemPrefab = scrollView.ScrollViewItemPrefab;
        // The item is created from the scroll view's own item prefab as a child of this
        // controller. The prefab must carry both a TeamViewModel and a ButtonScrollViewItem,
        // because both are fetched below.
        GameObject itemObj = GameKit.GameObjectUtil.CreateGameObject(itemPrefab, this.gameObject);

        TeamViewModel teamViewModel = ComponentUtil.GetComponent<TeamViewModel>(itemObj);
        teamViewModel.Team = team;

        ButtonScrollViewItem item = itemObj.GetComponent<ButtonScrollViewItem>();
        item.onClick = delegate (ScrollViewItem _item)
        {
            // The team is read back from the clicked item's TeamViewModel, not from the team
            // argument, so the detail screen gets whatever that view model holds when the item is
            // clicked.
            Team TEAM = ComponentUtil.GetComponent<TeamViewModel>(((UnityEngine.Component)_item).gameObject).Team;

            GameKit.ControllerParameter newControllerParameter = new GameKit.ControllerParameter();
            // TeamDetailController reads its team under this key in its onWillAppear.
            newControllerParameter.Add(TeamDetailController.ParameterKey.Team, TEAM);
            // The back key returns to the menu with a null parameter. That is enough because this
            // menu's onWillAppear never reads its parameter.
            newControllerParameter.BackKeyAction = delegate () {
                AppApplication.SwitchController<TeamMenuController>(null);
            };

            AppApplication.SwitchController<TeamDetailController>(newControllerParameter);
        };
        return item;
    }


    /// <summary>
    /// 閲覧中のチームを確認します
    /// </summary>
    public void OnClickCurrent()
    {
        var request = new TeamCurrentRequest();
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }

    /// <summary>
    /// チームを作ります
    /// </summary>
    public void OnClickCreateTeam()
    {
        var request = new TeamCreateRequest();
        CommunicateServer(request, delegate (ServerResponse _response)
        {
            Team team = (_response as TeamCreateResponse).Team;

            // The edit view is opened only after the create response arrives, and it is
            // initialised with the team the server returned.
            TeamEditView teamEditView = PresentModalView<TeamEditView>(TeamEditView.Prefab);
            teamEditView.Initialize(team);

            teamEditView.AddOnCloseDelegate(new UILayerView.CloseDelegate(delegate (UILayerView _layer)
            {
                // The list is fetched again on close so that the rebuilt scroll view includes the
                // team just created or edited.
                CommunicateServer(new TeamListRequest(), delegate (ServerResponse __response)
                {
                    TeamListResponse response = (TeamListResponse)__response;
                    teams = response.Teams;
                    SetUpScrollView();
                });
            }));

        });
    }
}
