/*
 * Edit screen for one team. Initialize hands the team to its view model. OnClickSubmit sends an
 * edit request, then a name update, then an introduction update, each only after the previous
 * reply arrives. It closes the view after the third reply; the name and introduction it sends are
 * fixed strings.
 */
using UnityEngine;

public class TeamEditView : TweenView
{
	public static GameObject Prefab
	{
		get { return (GameObject)Resources.Load("Prefabs/Team/TeamEditView"); }
	}

	[SerializeField]
	private TeamViewModel teamViewModel;

	private Team team;

	public void Initialize(Team team)
	{
		this.team = team;

		teamViewModel.Team = team;
	}

	public void OnClickSubmit()
	{
		var request = new TeamEditRequest(team.Id);
		this.ParentController().CommunicateServer(request, (res) =>
		{
			var updateRequest = new TeamUpdateNameRequest(team.Id, "testName");
			this.ParentController().CommunicateServer(updateRequest, (res2) =>
			{
				var updateRequest2 = new TeamUpdateIntroductionRequest(team.Id, "testIntroduction");
				this.ParentController().CommunicateServer(updateRequest2, (res3) =>
				{
					Close();
				});
			});
		});
	}
}
