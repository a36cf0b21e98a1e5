/*
 * Shows the detail screen for one quest and starts it. onWillAppear fetches a QuestDetailResponse
 * for the passed quest id, or id 1 when none is given, and keeps it in a field. It then builds the
 * unit scroll view for one unit type, and onAppear fills the detail and item views from that same
 * response and may force a tutorial tap. The start handler runs a chain of confirmation steps
 * before sending a select request and switching to the prepare screen. Every handler reads
 * questDetailResponse, so they all rely on the will-appear server call having finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UniRx;

public class QuestDetailController : AppPrefabController
{
	// MARK: - パス系情報
		
	public static string PrefabDirPath { get { return "Prefabs/QuestDetail"; } }
	public static string PrefabName    { get { return "QuestDetailController"; } }



	// MARK: - プロパティ

	[SerializeField] QuestCategoryViewModel questCategoryViewModel;
	[SerializeField] UserQuestDetailViewModel userQuestDetailViewModel;
	[SerializeField] UIButton startButton;
	[SerializeField] QuestUnitScrollView questUnitScrollView;
	[SerializeField] QuestDetailItemView questDetailItemView;
	QuestDetailResponse questDetailResponse;
	


	// MARK: - 画面遷移時の処理

	protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

	public override void  onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// Falls back to quest 1 when the parameter is null or has no QuestId key; in that case the
		// category view is also left unset.
		int questId = 1;

		if (controllerParameter != null && controllerParameter.ContainsKey(ParameterKey.QuestId)) {
			questId = controllerParameter.GetValue<int>(ParameterKey.QuestId);
			questCategoryViewModel.SetQuestCategory(
				controllerParameter.GetValue<QuestCategory>(ParameterKey.QuestCategory),
				controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary)
			);
		}

		var request = new QuestDetailRequest(questId);
		// completion is handed to the call as a second callback and is also invoked from the
		// success callback below.
		CommunicateServerOnWillAppear(request, (_response) => {
			questDetailResponse = _response as QuestDetailResponse;
			// The initial value is never used, because both branches below assign
			// selectedUnitTypeId.
			int selectedUnitTypeId = (int)Unit.UnitType.First;

			// A SelectedUnitTypeId passed in, such as the one sent by CreateBackKeyAction, wins
			// over the server's default UnitType.
			if (controllerParameter != null && controllerParameter.ContainsKey(ParameterKey.SelectedUnitTypeId)) {
				selectedUnitTypeId = controllerParameter.GetValue<int>(ParameterKey.SelectedUnitTypeId);
			}
			else {
				selectedUnitTypeId = (int)questDetailResponse.UnitType;
			}

			// questDetailResponse must be assigned first, because CreateUnitPanel reads
			// QuestUserCard from the field rather than from its argument.
			CreateUnitPanel(questDetailResponse, selectedUnitTypeId);

			// Reporting completion only after the panel is built means onAppear always finds a
			// filled response.
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}
	
	public override void  onAppear()
	{
		userQuestDetailViewModel.SetQuestDetailResponse(questDetailResponse);
		questDetailItemView.Initialize(questDetailResponse.QuestUserItems);

		// チュートリアルステップを通過していないかいたら編成ボタンをタップ強要
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.QuestUnit)) {
			ClearTransitionHistory();
			// Runs popup, tutorial, then a tap guide on the shown item's edit button in sequence,
			// and afterwards opens the editor for Units[0] whatever item is shown; the QuestUnit
			// checkpoint is checked before the Quest one, so at most one guide starts per
			// appearance.
			TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest1_1)
				.SelectMany(_ => TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestDetail1))
				.SelectMany(_ => TutorialConductor.ViewTapGuideAsObservable(questUnitScrollView.CurrentItem.UnitEditButton))
				.Subscribe(_ => OnClickEditQuestUnit(questDetailResponse.Units[0]));
		}
		// クエスト画面に入る初回はスタートボタンをタップ強要
		else if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Quest)) {
			// The guided tap goes through OnClickStartQuest, so it meets the same AP and
			// confirmation checks as a normal tap.
			TutorialConductor.ViewTapGuideAsObservable(startButton)
				.Subscribe(_ => OnClickStartQuest());
		}
	}

	private void CreateUnitPanel(QuestDetailResponse response, int unitTypeId)
	{
		// Units and assets come from the argument but the excluded character id from the field;
		// the one caller passes that same object.
		questUnitScrollView.Initialize(
			response.Units,
			response.AssetDictionary,
			OnClickEditQuestUnit,
			unitTypeId,
			questDetailResponse.QuestUserCard.CharacterId);
	}



	// MARK: - イベント通知

	public void OnClickStartQuest()
	{
		// APが足りなかったら回復のダイアログを表示
		if (Service<UserService>.SharedInstance.User != null && (questDetailResponse.Quest.Ap > Service<UserService>.SharedInstance.User.ComputeCurrentAp())) {
			// The AP check is skipped when there is no user. For example, a quest costing 10 AP
			// with 7 current AP shows the recovery dialog and returns, so the quest is not
			// started.
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
			ItemListRequest request = new ItemListRequest();
			// The item list is requested through the parent controller, and the dialog is limited
			// to AP-recovery items; the player has to press start again after recovering.
			this.ParentController().CommunicateServer(request, (_response) => {
				ItemDialogView itemView = PresentModalView<ItemDialogView>(ItemDialogView.Prefab);
				itemView.Initialize((_response as ItemListResponse).UserItems, Item.RecoverType.Ap);
				itemView.Title.text = AppLocalization.Dictionary.APRecoverConfirmTitleBeforeQuest;				
			});
			return;
		}
		
		// The steps added below run in order once Execute is called; each step either calls its
		// completion to go on or calls Disable to stop the chain.
		ActionChainManager actionChain = ActionChainManager.Create(gameObject);
		
		// アイテム選択したらアイテム使用確認を表示
		if (questDetailItemView.SelectedItemIds.Count > 0) {
			// Keeps the user items whose ItemId is among the selected ids, e.g. selected {3, 5}
			// keeps only items 3 and 5.
			var userItems = questDetailResponse.QuestUserItems.FindAll(_userItem => questDetailItemView.SelectedItemIds.Contains(_userItem.ItemId));
			actionChain.Add((_completion) => {
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
				var view = PresentModalView<QuestDetailItemUseConfirmView>(QuestDetailItemUseConfirmView.Prefab);
				view.Initialize(userItems);
				// Only closing with OK lets the chain continue; any other close disables it, so
				// the quest is not started.
				view.AddOnCloseDelegate((_layer) => {
					if (view.OkClicked) {
						_completion();
					}
					else {
						actionChain.Disable();
					}
				});
			});
		}
		
		// Units is indexed by UnitType - 1, so unit type 2 reads Units[1]; this step warns when
		// the shown unit holds the event character.
		if (UnitUtil.UnitContainsCharacter(questDetailResponse.Units[(int)questUnitScrollView.CurrentItem.UnitType - 1], questDetailResponse.QuestUserCard.CharacterId)) {
			actionChain.Add((_completion) => {
				// The open sound is played here only when the item step has not already played it.
				if (questDetailItemView.SelectedItemIds.Count == 0) {
					CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
				}

				string message = string.Format(AppLocalization.Dictionary.QuestDetailUnitContainsEventCharacterMessageFormat, questDetailResponse.QuestUserCard.Name);
				Action completion = _completion;
				// The step goes on through completion, while the other callback disables the
				// chain.
				ShowDialogView(message, null, completion, () => {
					actionChain.Disable();
				}, false, true);
				});
		}
		
		// The last step takes no completion, so it always ends the chain.
		actionChain.Add(() => {
			StartQuest();
		});

		actionChain.Execute();
	}

	void StartQuest()
	{
		CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Confirm);
		var request = new QuestSelectRequest(questDetailResponse.Quest.Id, questDetailItemView.SelectedItemIds);
		// UnitTypeId is sent only when the shown unit differs from the server's default unit type.
		if (questUnitScrollView.CurrentItem.UnitType != questDetailResponse.UnitType) {
			request.UnitTypeId = (int)questUnitScrollView.CurrentItem.UnitType;
		}
		CommunicateServer(request, (_response) => {
			// QuestController's keys are reused for QuestPrepareController, with ShowOpening set
			// to true.
			AppApplication.SwitchController<QuestPrepareController>(
				new ControllerParameter {
					{ QuestController.ParameterKey.QuestId, questDetailResponse.Quest.Id },
					{ QuestController.ParameterKey.ShowOpening, true },
				}
			);
		});
	}

	public void OnClickShowMissionInfoView()
	{
		QuestMissionInfoView view = PresentModalView<QuestMissionInfoView>(QuestMissionInfoView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		view.SetQuestAndUserQuest(questDetailResponse.Quest, questDetailResponse.UserQuest);
	}
	
	public void OnClickShowEventProgressView()
	{
		QuestEventProgressView view = PresentModalView<QuestEventProgressView>(QuestEventProgressView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		// Shows the event-progress modal at the L1 modal layer with the user quest and card event
		// summaries.
		view.SetUserQuestAndCardEventSummaries(questDetailResponse.UserQuest, questDetailResponse.CardEventSummaries);
	}
	
	public void OnClickEditQuestUnit(Unit unit)
	{
		var parameter = new ControllerParameter();
		// Back from the editor reopens this screen with the edited unit type selected.
		parameter.BackKeyAction = CreateBackKeyAction(unit.Type);
		// The event character id is passed as excluded, so the editor can keep that card out.
		parameter.Add(QuestUnitController.ParameterKey.ExcludedCharacterId, questDetailResponse.QuestUserCard.CharacterId);
		parameter.Add(QuestUnitController.ParameterKey.CurrentQuestId, questDetailResponse.Quest.Id);
		parameter.Add(EditUnitsController.ParameterKey.SelectedUnitTypeId, unit.Type);
		
		AppApplication.SwitchController<QuestUnitController>(parameter);
	}

	public void OnClickSetting()
	{
		var parameter = new ControllerParameter();
		// Back from settings reopens this screen on the unit type that is shown now.
		parameter.BackKeyAction = CreateBackKeyAction(questUnitScrollView.CurrentItem.UnitType);
		parameter.Add(AppSettingController.ParameterKey.FromQuestDetailScene, true);
		
		AppApplication.SwitchController<AppSettingController>(parameter);
	}

	private Action CreateBackKeyAction(Unit.UnitType unitType)
	{
		// The closure reads questDetailResponse when it runs, not when it is created; unitType is
		// captured at creation.
		return() => {
			AppApplication.SwitchController<QuestDetailController>(
				new ControllerParameter {
					{ ParameterKey.QuestId, questDetailResponse.Quest.Id },
					{ ParameterKey.SelectedUnitTypeId, unitType },
				});
		};
	}



	// MARK: - ユーティリティメソッド

	private bool UnitContainsQuestCharacter(Unit unit, UserCard questUserCard)
	{
		// Returns true at the first card with a matching CharacterId, and false when the unit has
		// no cards.
		foreach (var card in unit.UserCards) {
			if (card.CharacterId == questUserCard.CharacterId) {
				return true;
			}
		}
		return false;
	}



	// MARK: - 定義

	public class ParameterKey
	{
		public static readonly string QuestId = "QuestId";
		/// <summary>
		/// This key is the type name string of QuestCategory rather than a literal.
		/// </summary>
		public static readonly string QuestCategory = typeof(QuestCategory).Name;
		public static readonly string AssetDictionary = "AssetDictionary";
		public static readonly string SelectedUnitTypeId = "SelectedUnitTypeId";
	}
}
