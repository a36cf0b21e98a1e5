/*
 * Drives the event top screen. Before appearing it loads the top response and the user's event
 * state, then binds the event banner, button textures, badges and quest entry. The mission list
 * opens as a modal that receives ReceiveBonus and GoMission as callbacks. Receiving a bonus
 * replaces the stored user state and refreshes both the mission badge and the open list. The other
 * buttons switch to gacha, road map, character list or login bonus screens with a return action,
 * or show the rule modal.
 */
using System.Collections.Generic;
using GameKit;

using UnityEngine;

public class YowapedaTopController : AppPrefabController
{
	[SerializeField]
	private CollaboEventViewModel viewModel;

	[SerializeField]
	private QuestConductor questConductor;

	[SerializeField]
	private UITexture missionButtonTexture;

	[SerializeField]
	private UITexture gachaButtonTexture;

	[SerializeField]
	private UITexture roadMapButtonTexture;

	[SerializeField]
	private IconBadge missionBadge;

	[SerializeField]
	private IconBadge gachaBadge;

	[SerializeField]
	private IconBadge roadMapBadge;

	[SerializeField]
	private IconBadge questBadge;

	private CollaboEventYowapedaTopResponse response;
	/// <summary>
	/// Starts from the top response and is replaced by each bonus-receive response; UpdateView and
	/// the mission list both read it.
	/// </summary>
	private CollaboEventUser collaboEventUser;
	/// <summary>
	/// Null until OnClickMission first runs; kept afterwards so bonus receipts can refresh the
	/// list.
	/// </summary>
	private CollaboEventMissionListView collaboEventMissionListView;

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Yowapeda";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "YowapedaTopController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
	{
		CommunicateServerOnWillAppear(new CollaboEventYowapedaTopRequest(), (ServerResponse _response) =>
		{
			response = _response as CollaboEventYowapedaTopResponse;
			collaboEventUser = response.CollaboEventUser;

			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);

		UIUtil.TrySetTexture(missionButtonTexture, response.AssetDictionary, response.MissionButtonTextureAssetCode);
		UIUtil.TrySetTexture(gachaButtonTexture, response.AssetDictionary, response.GachaButtonTextureAssetCode);
		UIUtil.TrySetTexture(roadMapButtonTexture, response.AssetDictionary, response.RoadMapButtonTextureAssetCode);

		gachaBadge.Text = response.GachaBadgeText;
		roadMapBadge.Text = response.RoadMapBadgeText;
		questBadge.Text = response.QuestMapBadgeText;

		// Quest navigation lives in questConductor, which GoMission also uses for quest-rate
		// missions.
		questConductor.Initialize(this, response.QuestCategoryId);

		UpdateView();
	}

	public override void PlayBGM()
	{
		if (string.IsNullOrEmpty(response.BgmAssetCode))
		{
			base.PlayBGM();
			return;
		}

		CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
	}

	/// <summary>
	/// The badge shows the receivable present count when it is above zero and is blank otherwise;
	/// e.g. 3 shows "3" and 0 shows nothing.
	/// </summary>
	private void UpdateView()
	{
		if (collaboEventUser.ReceivablePresentCount > 0)
		{
			missionBadge.Text = collaboEventUser.ReceivablePresentCount.ToString();
		}
		else
		{
			missionBadge.Text = string.Empty;
		}
	}

	/// <summary>
	/// Called by the mission list when a bonus is claimed. The new user state from the server
	/// refreshes the badge and the list before the dialog appears.
	/// </summary>
	private void ReceiveBonus(CollaboEventMission collaboEventMission)
	{
		var request = new CollaboEventReceiveMissionBonusRequest(collaboEventMission.CollaboEventId, collaboEventMission.Id);
		CommunicateServer(request, (ServerResponse _response) =>
		{
			var receiveMissionBonusResponse = _response as CollaboEventReceiveMissionBonusResponse;
			collaboEventUser = receiveMissionBonusResponse.CollaboEventUser;
			UpdateView();

			if (collaboEventMissionListView != null)
			{
				collaboEventMissionListView.UpdateView(collaboEventUser);
			}

			var message = AppLocalization.Dictionary.RookieMissionSendPresentListMessage;
			// Prefers the top response's AppMessage and falls back to the localized default when
			// that is null or empty.
			if (!string.IsNullOrEmpty(response.AppMessage))
			{
				message = response.AppMessage;
			}

			ShowDialogView(message);
		});
	}

	/// <summary>
	/// Only quest-rate and road-rate missions are handled; any other type does nothing.
	/// </summary>
	private void GoMission(CollaboEventMission collaboEventMission)
	{
		switch (collaboEventMission.Type)
		{
			case CollaboEventMission.MissionType.QuestCompleteRate:
				questConductor.OnClickQuest();
				break;

			case CollaboEventMission.MissionType.RoadCompleteRate:
				// For road missions TypeModelId is the card to look up; it is requested as an
				// album card detail with only the detail asset key.
				var request = new AlbumCardDetailRequest(collaboEventMission.TypeModelId);
				request.LazyAssetCodeKeys = new List<string>() { UserCard.AssetCodeKey.Detail };
				CommunicateServer(request, Loading.LoadingViewType.Mini, (ServerResponse _response) =>
				{
					var detailResponse = _response as AlbumCardDetailResponse;

					// An owned card opens its detail screen under the same id; otherwise a dialog
					// about the missing card is shown.
					if (detailResponse.Owned)
					{
						var controllerParameter = CreateControllerParameterAddedReturnAction(null);
						controllerParameter.Add(CardDetailController.ParameterKey.UserCardID, collaboEventMission.TypeModelId);
						AppApplication.SwitchController<CardDetailController>(controllerParameter);
					}
					else
					{
						ShowDialogView(AppLocalization.Dictionary.UnlockConditionNoCard);
					}
				}, true);
				break;
		}
	}

	public void OnClickMission()
	{
		// Stored so ReceiveBonus can refresh this list after a claim.
		collaboEventMissionListView = this.PresentModalView<CollaboEventMissionListView>(CollaboEventMissionListView.Prefab, true, true);
		collaboEventMissionListView.Initialize(response.MissionListTitle, response.MissionListMessage, response.CollaboEvent, response.CollaboEventMissions, response.AssetDictionary, ReceiveBonus, GoMission);
		collaboEventMissionListView.UpdateView(collaboEventUser);
	}

	public void OnClickGacha()
	{
		var controllerParameter = CreateControllerParameterAddedReturnAction(null);
		controllerParameter.Add(GachaListController.ParameterKey.GachaId, response.GachaId);
		AppApplication.SwitchController<GachaListController>(controllerParameter);
	}

	public void OnClickRoadMap()
	{
		var controllerParameter = CreateControllerParameterAddedReturnAction(null);
		AppApplication.SwitchController<YowapedaRoadMapController>(controllerParameter);
	}

	public void OnClickCharacters()
	{
		var controllerParameter = CreateControllerParameterAddedReturnAction(null);
		Character character = new Character();
		character.YearTypeId = 100;
		// The character list receives a Character whose only set field is YearTypeId.
		controllerParameter.Add(CharacterListController.ParameterKey.Character, character);
		AppApplication.SwitchController<CharacterListOtherSchoolController>(controllerParameter);
	}

	public void OnClickLoginBonus()
	{
		var controllerParameter = CreateControllerParameterAddedReturnAction(null);
		controllerParameter.Add(LoginBonusDetailController.ParameterKey.LoginBonusId, response.LoginBonusId);
		AppApplication.SwitchController<LoginBonusDetailController>(controllerParameter);
	}

	public void OnClickRule()
	{
		var modalView = this.PresentModalView<RuleView>(RuleView.Prefab, true, true);
		modalView.Initialize(response.CollaboEvent.Name, response.CollaboEvent.RuleImageAssetCodes, response.CollaboEvent.RuleUrl, response.AssetDictionary);
	}
}
