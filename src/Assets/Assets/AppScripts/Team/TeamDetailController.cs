/*
 * Shows one team's details, fetched from the server before the screen appears, and sends team
 * member and team post requests from its buttons. onWillAppear reads the Team passed under
 * ParameterKey.Team, sends only its Id, and stores the team from the response in the team field.
 * onAppear hands that team to the view model. Every button handler builds its request from
 * team.Id, so all of them depend on onWillAppear having finished first.
 */
using System;
using UnityEngine;

/// <summary>
/// メインチーム情報画面
/// </summary>
public class TeamDetailController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Team"; } }
    public static string PrefabName { get { return "TeamDetailController"; } }

    [SerializeField]
    private TeamViewModel teamViewModel;

    private Team team;

    public class ParameterKey
    {
        /// <summary>
        /// The key is the Team type's simple name. A caller must add the Team under this same key,
        /// as TeamMenuController does when opening this screen.
        /// </summary>
        public static readonly string Team = typeof(Team).Name;
    }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        // Only the Id of the passed team is sent. The team that is stored and shown comes from the
        // server response, not from the parameter.
        var request = new TeamDetailRequest(controllerParameter.GetValue<Team>(TeamDetailController.ParameterKey.Team).Id);
        CommunicateServerOnWillAppear(request, delegate(ServerResponse _response)
        {
            TeamDetailResponse response = (TeamDetailResponse)_response;
            team = response.Team;

            // Completed is reported only after team is assigned, so onAppear and the button
            // handlers see the fetched team.
            completion(GameKit.ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        // team is null here unless onWillAppear's response callback has already run.
        teamViewModel.Team = team;
    }

    public void OnClickAccept()
    {
        // This handler and the ones below read team.Id, so they must not run before the detail
        // response has been stored.
        var request = new TeamMemberAcceptRequest(team.Id);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }
    public void OnClickChangeMaster()
    {
        var request = new TeamMemberChangeMasterRequest(team.Id, 1);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }

    public void OnClickMembers()
    {
        var request = new TeamMemberListRequest(team.Id);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }
    public void OnClickJoin()
    {
        var request = new TeamMemberJoinRequest(team.Id);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }
    public void OnClickLeave()
    {
        var request = new TeamMemberLeaveRequest(team.Id);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }
    public void OnClickReject()
    {
        var request = new TeamMemberRejectRequest(1);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }
    public void OnClickUpdate()
    {
        var request = new TeamMemberUpdateRequest(team.Id, 1, 1);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }

    public void OnClickTeamPostCreate()
    {
        var request = new TeamPostCreateRequest(team.Id, "testTeamPost");
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }

    public void OnClickTeamPostList()
    {
        var request = new TeamPostListRequest(team.Id);
        CommunicateServer(request, delegate (ServerResponse _response)
        {
        });
    }

}
