/*
 * Shows the top screen of a collaboration event that has missions. onWillAppear fetches the event,
 * keeps the response and also keeps a separate event user, which bonus receipts later replace.
 * OnClickMission opens the mission list modally, keeps a reference to it and hands it ReceiveBonus
 * and GoMission as callbacks, so those two run from taps in that list. Other handlers open quests,
 * characters, the login bonus or the rule view using ids from the response.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class SpecialTotoTopController : AppPrefabController
{
	[SerializeField]
	CollaboEventViewModel viewModel;
    [SerializeField]
	IconBadge iconBadge;

	CollaboEventTotoTopResponse response;
	/// <summary>
	/// Starts as response.CollaboEventUser and is replaced by the user from each bonus-receipt
	/// response. OnClickMission passes the current value to the list view.
	/// </summary>
	CollaboEventUser collaboEventUser;
	/// <summary>
	/// Set only in OnClickMission. ReceiveBonus refreshes the list only when this is not null.
	/// </summary>
	CollaboEventMissionListView collaboEventMissionListView;

	public class ParameterKey
	{
		public static readonly string CollaboEventId = "CollaboEventId";
	}

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Special";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "SpecialTotoTopController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override void onWillAppear (ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		var request = new CollaboEventTotoTopRequest();
		CommunicateServerOnWillAppear(request, delegate(ServerResponse _response) {
			// response
			response = _response as CollaboEventTotoTopResponse;
			collaboEventUser = response.CollaboEventUser;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear ()
	{
		UpdateView();
	}

	public override void PlayBGM() {
		if (String.IsNullOrEmpty(response.BgmAssetCode)) {
			base.PlayBGM();
		} else {
			Dictionary<string, Asset> assetDictionary = response.AssetDictionary;
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode, 1f, true, assetDictionary);
		}
	}

	private void UpdateView()
	{
		viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);
	}

	private void ReceiveBonus(CollaboEventMission collaboEventMission)
	{
		// An empty RewardUri means the bonus is claimed by a server request. Otherwise the reward
		// goes through another app: if that app is installed, a dialog leads to RewardUri, and if
		// not, a dialog leads to GoInstallCollaboApp.
		if (String.IsNullOrEmpty(collaboEventMission.RewardUri)) {
			var request = new CollaboEventReceiveMissionBonusRequest(collaboEventMission.CollaboEventId, collaboEventMission.Id);
			CommunicateServer(request, delegate(ServerResponse _response) {
				// This local response shadows the field, so the top response is reached below
				// through this.response.
				var response = _response as CollaboEventReceiveMissionBonusResponse;
				collaboEventUser = response.CollaboEventUser;
				if (collaboEventMissionListView != null) {
					collaboEventMissionListView.UpdateView(collaboEventUser);
				}
				// The default localized message is replaced by the top response's AppMessage when
				// that is not empty.
				var message = AppLocalization.Dictionary.RookieMissionSendPresentListMessage;
				if (!String.IsNullOrEmpty(this.response.AppMessage)) {
					message = this.response.AppMessage;
				}
				ShowDialogView(message);
			});
		} else {
			 // Installation is checked with the event's UrlSchema and PackageName.
			 if (NativeUtil.CheckInstalled(response.CollaboEvent.UrlSchema, response.CollaboEvent.PackageName)) {
				var message = String.Format(AppLocalization.Dictionary.CollaboEventMissionOpenAppToReceiveConfirmMessageFormat, response.CollaboEvent.AppName);
				Action action = delegate() {
					Application.OpenURL(collaboEventMission.RewardUri);
				};
				// The dialog is given the action that opens the mission's RewardUri.
				ShowDialogView(message, null, action, null, false);
			} else {
				var message = String.Format(AppLocalization.Dictionary.CollaboEventMissionInstallAppToReceiveConfirmMessageFormat, response.CollaboEvent.AppName);
				Action action = GoInstallCollaboApp;
				ShowDialogView(message, null, action, null, false);
			}
		}
	}

	private void GoMission(CollaboEventMission collaboEventMission)
	{
		// Only these three mission types lead anywhere, and any other type does nothing.
		switch (collaboEventMission.Type) {
		case CollaboEventMission.MissionType.InstallApp:
			GoInstallCollaboApp();
			break;
		case CollaboEventMission.MissionType.QuestCompleteRate:
			OnClickQuest();
			break;
		case CollaboEventMission.MissionType.RoadCompleteRate:
			// For road completion missions, TypeModelId is used as the album card id, and only the
			// Detail lazy asset key is requested.
			var request = new AlbumCardDetailRequest(collaboEventMission.TypeModelId);
			request.LazyAssetCodeKeys = new List<string>() {
				UserCard.AssetCodeKey.Detail
			};
			CommunicateServer(request, Loading.LoadingViewType.Mini, delegate(ServerResponse _response) {
				var response = _response as AlbumCardDetailResponse;
				// Card detail opens only for an owned card, with the same TypeModelId passed as
				// the user card id. Otherwise an unlock-condition dialog is shown.
				if (response.Owned) {
					var param = CreateControllerParameterAddedReturnAction();
					param.Add(CardDetailController.ParameterKey.UserCardID, collaboEventMission.TypeModelId);
					AppApplication.SwitchController<CardDetailController>(param);
				} else {
					ShowDialogView(AppLocalization.Dictionary.UnlockConditionNoCard);
				}
			}, true);
			break;
		}
	}

	public void GoInstallCollaboApp()
	{
		// Opens the event's GooglePlayUrl. This is used by the install mission and by the install
		// prompt in ReceiveBonus.
		Application.OpenURL(response.CollaboEvent.GooglePlayUrl);
	}

	public void OnClickQuest()
	{
		// Routes by the controller name in the quest-current reply. The category branch builds a
		// QuestCategory whose only set field is Id, taken from this event's QuestCategoryId.
		CommunicateServer(new QuestCurrentRequest(), Loading.LoadingViewType.Mini, delegate(ServerResponse _response) {
            if (_response.AppControllerName == typeof(QuestCategoryListController).Name)
            {
                var param = CreateControllerParameterAddedReturnAction();
                var questCategory = new QuestCategory();
                questCategory.Id = response.QuestCategoryId;
                param.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
                AppApplication.SwitchController<QuestListController>(param);
            }
            else if (_response.AppControllerName == typeof(QuestController).Name)
            {
                var parameter = new ControllerParameter();
                parameter.Add(QuestController.ParameterKey.ShowOpening, false);
                AppApplication.SwitchController<QuestPrepareController>(parameter);
            }
            else if (_response.AppControllerName == typeof(QuestBattleAreaController).Name)
            {
                AppApplication.SwitchController<QuestBattleAreaController>();
            }
            else if (_response.AppControllerName == typeof(QuestResultController).Name)
            {
                AppApplication.SwitchController<QuestResultController>();
            }
        });
	}

	public void OnClickMission()
	{
		// The view is kept in a field so that ReceiveBonus can refresh it after a bonus is
		// received.
		collaboEventMissionListView = this.PresentModalView<CollaboEventMissionListView>(CollaboEventMissionListView.Prefab, closeCanvasOnTouch: true);
		collaboEventMissionListView.Initialize(response.MissionListTitle, response.MissionListMessage, response.CollaboEvent, response.CollaboEventMissions, response.AssetDictionary, ReceiveBonus, GoMission);
		collaboEventMissionListView.UpdateView(collaboEventUser);
	}

	public void OnClickCharacters()
	{
		var param = CreateControllerParameterAddedReturnAction();
		var character = new Character();
		// The character list receives a Character whose only set field is YearTypeId, here 100.
		character.YearTypeId = 100;
		param.Add(CharacterListController.ParameterKey.Character, character);
		AppApplication.SwitchController<CharacterListOtherSchoolController>(param);
	}

	public void OnClickLoginBonus()
	{
		var param = CreateControllerParameterAddedReturnAction();
		param.Add(LoginBonusDetailController.ParameterKey.LoginBonusId, response.LoginBonusId);
		AppApplication.SwitchController<LoginBonusDetailController>(param);
	}

	public void OnClickRule()
	{
		var ruleView = this.PresentModalView<RuleView>(RuleView.Prefab, closeCanvasOnTouch: true);
		// The rule view gets the event name, its rule image asset codes, the rule URL and the
		// response's assets.
		ruleView.Initialize(response.CollaboEvent.Name, response.CollaboEvent.RuleImageAssetCodes, response.CollaboEvent.RuleUrl, response.AssetDictionary);
	}
}
