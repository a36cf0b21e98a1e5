/*
 * Screen for editing the drefes units, shown one at a time in a UnitEditPanel and switched between
 * three slots. It lets the user swap cards, auto-fill, rename, save and pick the active unit.
 * onWillAppear loads cards and units from the server, fills the shared state (cards, effects map,
 * unit map, asset dictionary) and creates the first panel; onAppear then wires the buttons and
 * swipes. Every move away from the current unit goes through CheckChangedUnit, which prompts to
 * save or discard pending edits, then SlideLeft or SlideRight swap in a fresh panel. Card slots
 * are chosen in a child UnitSelectCardController whose result comes back through its back-key
 * action.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;
using Uween;

/// =============================================================================================
///	ドレフェス編成コントローラ
/// =============================================================================================
public class DrefesUnitController : AppPrefabController
{
	// =============================================================================================
	// static
	// =============================================================================================

	public static string PrefabDirPath { get { return "Prefabs/Unit"; } }
	public static string PrefabName { get { return "DrefesUnitController"; } }

	
	/// <summary>
	/// The display modes handed to cardInfoDisplayTypeSwitcher in onWillAppear, in this order; the
	/// switcher's choice is forwarded to whichever edit panel is current.
	/// </summary>
	private static List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType> cardInfoDisplayTypes = new List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>()
	{
		CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status,
		CardInfoDisplayTypeSwitcher.CardInfoDisplayType.IdolRoad,
		CardInfoDisplayTypeSwitcher.CardInfoDisplayType.DrefesSkill,
		CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Unit
	};

	// =============================================================================================
	// public static - parameter key
	// =============================================================================================

	public static class ValueKey
	{
		/** ソート順保持設定のキー */
		public static readonly string SortOrderTypePrefKey = "DrefesUnit::SortOrderType";
	}

	// =============================================================================================
	// serialize
	// =============================================================================================

	[SerializeField]
	private GameObject uiLayer;

	[SerializeField]
	private GameObject unitPanelParent;

	[SerializeField]
	private Transform unitPanelLeftPositionTransform;

	[SerializeField]
	private Transform unitPanelRightPositionTransform;

	[SerializeField]
	private Transform unitPanelCenterPositionTransform;

	[SerializeField]
	private NavigationButton unitButton1;

	[SerializeField]
	private NavigationButton unitButton2;

	[SerializeField]
	private NavigationButton unitButton3;

	[SerializeField]
	private NavigationButton unitSelectButton;

	[SerializeField]
	private GlobalMenuButton globalMenuButton;

	[SerializeField]
	private SwipeEventListener swipeEventListener;

	[SerializeField]
	private CardInfoDisplayTypeSwitcher cardInfoDisplayTypeSwitcher;

	[SerializeField]
	private ArrowButton arrowButton;

	[SerializeField]
	private UnitEditPanel unitEditPanelPrefab;

	[SerializeField]
	private DialogView unitNotSavedDialog;

	// =============================================================================================
	// private
	// =============================================================================================

	/** ユーザーカードリスト */
	private List<UserCard> userCards;

	/** カードスキル効果マップ */
	private CardIdSpecialEffectsMap cardIdSpecialEffectsMap;

	/** ユニットリスト */
	private List<Unit> units;

	/** ユニットタイプユニットマップ */
	private Dictionary<Unit.UnitType, Unit> unitTypeUnitMap;

	/** 編集中のユニットのタイプ */
	private Unit.UnitType unitType;

	/** 選択中のユニットのタイプ */
	private Unit.UnitType selectingUnitType;

	/** バナー画像などのアセット辞書 */
	private Dictionary<string, Asset> assetDictionary;

	/** ユニットのカード選択画面の子コントローラー */
	private UnitSelectCardController childController;

	/** ユニットエディットパネル */
	private UnitEditPanel unitEditPanel;

	/** ユニットが変更されたか */
	private bool isUnitChanged;

	/** タップ制限用PlainView */
	private PlainView tapRestrictView;

	/// <summary>
	/// Seconds each panel tween takes in SlidePanel; the tap-blocking view stays up roughly this
	/// long while a new panel slides in.
	/// </summary>
	private float panelSlideTime = 0.4f;

	// =============================================================================================
	// AppPrefabController（Override）
	// =============================================================================================

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// Starts with no unsaved edits, since units are reloaded from the server below.
		isUnitChanged = false;

		DrefesUnitListRequest request = new DrefesUnitListRequest();
		request.LazyAssetCodeKeys = new string[] { UserCard.AssetCodeKey.List };
		// The response callback fills all shared state before the panel is built, because
		// InitializeUnitEditPanel reads unitTypeUnitMap, assetDictionary and the effects map.
		CommunicateServerOnWillAppear(request,
			delegate (ServerResponse _response) {
				var response = _response as DrefesUnitListResponse;
				assetDictionary = response.AssetDictionary;
				userCards = response.UserCards;
				cardIdSpecialEffectsMap = response.CardIdSpecialEffectsMap;
				// Drefes skills from the response are attached to the user cards before the cards
				// are shown or passed to the card selection screen.
				CardUtil.SetDrefesSkill(response.DrefesSkills, userCards);
				units = response.Units;
				unitType = response.UnitType;
				// Both start at the server's current unit type, so the screen opens on the active
				// unit and its select button starts disabled.
				selectingUnitType = response.UnitType;


				// Builds the per-type lookup every later edit indexes; types the server did not
				// return get empty Unit objects.
				unitTypeUnitMap = GetUnitTypeUnitMap(units);
				
				unitEditPanel = GameObjectUtil.CreateGameObject(unitEditPanelPrefab.gameObject, unitPanelParent.gameObject).GetComponent<UnitEditPanel>();


				// The first panel is placed at the center directly, without a slide.
				unitEditPanel.transform.localPosition = unitPanelCenterPositionTransform.localPosition;

				cardInfoDisplayTypeSwitcher.Initialize(
					delegate(CardInfoDisplayTypeSwitcher.CardInfoDisplayType type){
						unitEditPanel.OnClickChangeCardInfoDisplayType(type);
					},
					cardInfoDisplayTypes
				);

				InitializeUnitEditPanel();

				// Completion is reported only after the background texture is loaded and applied,
				// so the screen does not appear without its background.
				Service<PreloadAssetService>.SharedInstance.GetAsset(
					PreloadAssetCodes.Background28, 
					delegate(Asset _asset){
						this.SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
						completion(ControllerTransitionStatus.Completed);
					}
				);
			},
			completion
		);
	}

	public override void onAppear()
	{
		// Handlers are wired only once the screen has appeared, after onWillAppear has filled
		// unitTypeUnitMap, which they index.
		unitButton1.OnSelected = OnClickUnitButton1;
		unitButton2.OnSelected = OnClickUnitButton2;
		unitButton3.OnSelected = OnClickUnitButton3;
		unitSelectButton.OnSelected = OnSelectUnit;
		UpdateButtonVisibility();

		swipeEventListener.Initialize(OnClickRightButton, OnClickLeftButton);
		arrowButton.Initialize(OnClickLeftButton, OnClickRightButton);
	}
	
	/// <summary>
	/// Hooks the current unitEditPanel's callbacks to this controller and fills it with the unit of
	/// the current unitType; used for the first panel and for every panel a slide creates, so the
	/// new panel must already be assigned to unitEditPanel.
	/// </summary>
	private void InitializeUnitEditPanel()
	{
		unitEditPanel.OnClickUnitCardListItem = OnClickUnitCardListItem;
		unitEditPanel.OnAutoUnit = OnAutoUnit;
		unitEditPanel.OnSaveUnit = OnSaveUnit;
		unitEditPanel.Initialize(unitTypeUnitMap[unitType], assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
		unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);

		foreach (var item in unitEditPanel.UnitCardListItems)
		{
			// Each card item also forwards swipes, so swiping over a card changes unit just like
			// swiping elsewhere.
			item.SetSwipeEvent(OnClickRightButton, OnClickLeftButton);
		}
	}

	private void OnClickUnitCardListItem(UnitCardListItem item)
	{
		// Handed to the child controller by reference; the back-key action passes it to
		// UpdateUnit, which treats a still-empty list as no selection.
		var selectedCardIds = new List<int>();
		
		var param = new ControllerParameter();
		param.Add(UnitSelectCardController.ParameterKey.SelectedCardIds, selectedCardIds);
		param.Add(UnitSelectCardController.ParameterKey.UserCards, userCards);
		param.Add(UnitSelectCardController.ParameterKey.CardIdSpecialEffectsMap, cardIdSpecialEffectsMap);
		param.Add(UnitSelectCardController.ParameterKey.AssetDictionary, assetDictionary);
		param.Add(UnitSelectCardController.ParameterKey.SortOrderTypePrefKey, ValueKey.SortOrderTypePrefKey);
		param.Add(UnitSelectCardController.ParameterKey.FromControllerType, UnitSelectCardController.FromControllerType.DrefesUnit);
		var additionalSort = new List<string>(){AppLocalization.Dictionary.CardSortDrefesSkillOrder};
		param.Add(UnitSelectCardController.ParameterKey.AdditionalSort, additionalSort);
		param.Add(UnitSelectCardController.ParameterKey.CardInfoDisplayTypes, cardInfoDisplayTypeSwitcher.CardInfoDisplayTypes);
		param.Add(UnitSelectCardController.ParameterKey.CurrentCardInfoDisplayType, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
		// Runs when the child is dismissed: copy back its display type, reshow this screen, remove
		// the child, then apply the selection to the tapped slot.
		param.BackKeyAction = () => {
			cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType = childController.CurrentCardInfoDisplayType;
			Show();
			AppApplication.RemoveController(childController);
			UpdateUnit(selectedCardIds, item);
		};

		AppApplication.AddController<UnitSelectCardController>(
			param,
			delegate(IController _controller) {
				// This screen is hidden, and the child is kept so the back-key action can read its
				// display type and remove it.
				Hide();
				childController = _controller as UnitSelectCardController;
			}
		);
	}

	/// <summary>
	/// Fills the current unit with the auto-selected cards in slot order 0, 1, 2 and so on,
	/// refreshes card unit info and the panel, and marks the unit unsaved. Skills are refetched
	/// only if the leader's character changed.
	/// </summary>
	private void OnAutoUnit()
	{
		Unit unit = unitTypeUnitMap[unitType];
		// Captured before the slots change so CheckUnitSkill can compare old and new leaders.
		var previousLeaderCard = unit.LeaderUserCard;
		var newUnitCards = UnitUtil.SelectAutoDrefesUnitCards(userCards);
		var i = 0;
		foreach (var newUnitCard in newUnitCards)
		{
			unit.SetUserCard(newUnitCard, i);
			i++;
		}
		UnitUtil.UpdateCardUnitInfoForDrefes(userCards, unit);
		unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
		unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
		isUnitChanged = true;
		CheckUnitSkill(previousLeaderCard, delegate {
			unitEditPanel.UpdateUnitSkill(unit);
		});
	}

	private void OnSaveUnit()
	{
		// Null completion: a plain save only clears isUnitChanged on success.
		SaveUnit(null);
	}

	public void OnClickMenuButton() 
	{
		// Pending edits are resolved first; false means choosing discard skips the reload from the
		// server.
		CheckChangedUnit(delegate {
			// Invoke calls the method by name after 0.1 s, so the string must keep matching a
			// method name on this component.
			Invoke("ShowGlobalMenu", 0.1f);
		}, false);
	}
	
	private void ShowGlobalMenu()
	{
		PresentModalView<GlobalMenuView>(GlobalMenuView.Prefab);
	}

	public void OnClickBackButton() 
	{
		CheckChangedUnit(delegate {
			Invoke("OnClickBack", 0.1f);
		}, false);
	}

	public void OnClickUnitButton1()
	{
		// Tapping the tab of the unit already shown does nothing.
		if (unitType != Unit.UnitType.First)
		{
			CheckChangedUnit(delegate {
				unitType = Unit.UnitType.First;
				SlideLeft();
			}, true);
		}
	}

	public void OnClickUnitButton2()
	{
		if (unitType != Unit.UnitType.Second)
		{
			CheckChangedUnit(delegate {
				var previousType = unitType;
				unitType = Unit.UnitType.Second;

				// Slide direction depends on the starting unit: from the first unit the new panel
				// enters from the right, from the third it enters from the left.
				if (previousType == Unit.UnitType.First)
	    		{
	    			SlideRight();
	    		}
	    		else 
	    		{
	    			SlideLeft();
	    		}
			}, true);
		}
	}

	public void OnClickUnitButton3()
	{
		if (unitType != Unit.UnitType.Third)
		{
			CheckChangedUnit(delegate {
				unitType = Unit.UnitType.Third;
				SlideRight();
			}, true);
		}
	}

	/// <summary>
	/// Asks the server to make the shown unit the active one. Only on success does
	/// selectingUnitType change and the select button switch to the gray, disabled selecting state
	/// that UpdateButtonVisibility would also show.
	/// </summary>
	public void OnSelectUnit()
	{
		var request = new DrefesUnitChoiceRequest(unitType);
		CommunicateServer(request, Loading.LoadingViewType.Mini, delegate(ServerResponse _response) {
			selectingUnitType = unitType;
			unitSelectButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
			unitSelectButton.DisableButton();
			unitSelectButton.Label.text = AppLocalization.Dictionary.DrefesUnitSelectingButtonLabel;
			ShowDialogView(
				string.Format(AppLocalization.Dictionary.DrefesUnitSelectedMessageFormat, unitTypeUnitMap[unitType].Name),
				null, null, null, false
			);
		});
	}

	public void OnClickLeftButton()
	{
		CheckChangedUnit(delegate {
			// At the first unit nothing slides, though the unsaved-changes check has already run.
			if (unitType == Unit.UnitType.First)
    		{
    			return;
    		}
    		else if (unitType == Unit.UnitType.Second) 
    		{
    			unitType = Unit.UnitType.First;
    		} 
    		else if (unitType == Unit.UnitType.Third) 
    		{
    			unitType = Unit.UnitType.Second;
    		}
    		SlideLeft();
		}, true);
	}

	public void OnClickRightButton()
	{
		CheckChangedUnit(delegate {
			if (unitType == Unit.UnitType.First)
    		{
    			unitType = Unit.UnitType.Second;
    		}
    		else if (unitType == Unit.UnitType.Second) 
    		{
    			unitType = Unit.UnitType.Third;
    		} 
    		else if (unitType == Unit.UnitType.Third) 
    		{
    			// At the third unit there is no unit further right, so no slide follows.
    			return;
    		}
    		SlideRight();
		}, true);
	}

	/// <summary>
	/// Moves the old panel out to the right, destroying it when its tween ends, and slides in from
	/// the left a new panel built for the already-updated unitType. Taps are blocked from the start
	/// until the new panel reaches the center, so a second slide cannot begin mid-tween.
	/// </summary>
	private void SlideLeft()
	{
		// Held locally because unitEditPanel is reassigned below before the outgoing tween
		// finishes.
		var previousPanel = unitEditPanel;
		SlidePanel(
			previousPanel.gameObject,
			unitPanelRightPositionTransform.localPosition,
			delegate 
			{
				Destroy(previousPanel.gameObject);
			}
		);

		DisableButtons();
		// The caller has already changed unitType, so tab highlight and select button reflect the
		// target unit.
		UpdateButtonVisibility();

		unitEditPanel = GameObjectUtil.CreateGameObject(unitEditPanelPrefab.gameObject, unitPanelParent.gameObject)
			.GetComponent<UnitEditPanel>();
		unitEditPanel.transform.localPosition = unitPanelLeftPositionTransform.localPosition;
		InitializeUnitEditPanel();
		SlidePanel(
			unitEditPanel.gameObject,
			unitPanelCenterPositionTransform.localPosition,
			delegate 
			{
				EnableButtons();
			}
		);
	}

	/// <summary>
	/// Mirror of SlideLeft: the old panel leaves to the left and the new one enters from the right.
	/// </summary>
	private void SlideRight()
	{
		var previousPanel = unitEditPanel;
		SlidePanel(
			previousPanel.gameObject,
			unitPanelLeftPositionTransform.localPosition,
			delegate 
			{
				Destroy(previousPanel.gameObject);
			}
		);

		DisableButtons();
		UpdateButtonVisibility();

		unitEditPanel = GameObjectUtil.CreateGameObject(unitEditPanelPrefab.gameObject, unitPanelParent.gameObject)
			.GetComponent<UnitEditPanel>();
		unitEditPanel.transform.localPosition = unitPanelRightPositionTransform.localPosition;
		InitializeUnitEditPanel();
		SlidePanel(
			unitEditPanel.gameObject,
			unitPanelCenterPositionTransform.localPosition,
			delegate 
			{
				EnableButtons();
			}
		);
	}
	
	/// <summary>
	/// Applies the card chosen in the child screen to the tapped slot, in one of three cases. If
	/// the card is already in the unit, the two slots swap. If another card of the same character
	/// is there, it is replaced only when it sits in the tapped slot, otherwise an error dialog is
	/// shown. Otherwise the card simply fills the slot. The panel is rebuilt in every case.
	/// </summary>
	private void UpdateUnit(List<int> selectedCardIds, UnitCardListItem unitCardListItem)
	{
		Unit unit = unitTypeUnitMap[unitType];

		// Nothing chosen: the panel is rebuilt from the unit and isUnitChanged is left as it was.
		if (selectedCardIds == null || selectedCardIds.Count == 0)
		{
			unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
			unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
			return;
		}
		isUnitChanged = true;
		// Only the first selected id is used.
		var selectedCardId = selectedCardIds[0];
		var selectedIndex = unitCardListItem.Index;
		var previousLeaderCard = unit.LeaderUserCard;

		UserCard selectedUserCard = userCards[0];
		foreach (UserCard userCard in userCards)
		{
			if (userCard.CardId == selectedCardId)
			{
				selectedUserCard = userCard;
				break;
			}
		}

		// 同カードで交換
		if (UnitUtil.UnitContains(unit, selectedCardId))
		{
			// Example: the card in slot 2 chosen for tapped slot 0 swaps slots 0 and 2, so the
			// tapped slot's old card takes slot 2.
			var fromIndex = selectedIndex;
			var toIndex = UnitUtil.CardIndex(unit, selectedCardId);
			UnitUtil.SwapCardPositionByIndex(
				unit,
				fromIndex,
				unit,
				toIndex
			);

			unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
			unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
			CheckUnitSkill(previousLeaderCard, delegate {
				unitEditPanel.UpdateUnitSkill(unit);
			});
		}
		// キャラクターが重複
		else if (UnitUtil.UnitContainsCharacter(unit, selectedUserCard.CharacterId))
		{
			var fromIndex = selectedIndex;
			var toIndex = UnitUtil.CharacterIndex(unit, selectedUserCard.CharacterId);
			// The same-character card is in the tapped slot itself, so replacing it still leaves
			// one card per character.
			if (fromIndex == toIndex)
			{
				ReplaceUserCard(selectedUserCard, selectedIndex);
			}
			else 
			{
				ShowDialogView(
					AppLocalization.Dictionary.UnitSameCharacterExistsMessage
				);
			}
			unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
			unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
		}
		else
		{
			ReplaceUserCard(selectedUserCard, selectedIndex);
			unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
			unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
			CheckUnitSkill(previousLeaderCard, delegate {
				unitEditPanel.UpdateUnitSkill(unit);
			});
		}
	}

	/// <summary>
	/// Puts the chosen card into the slot and refreshes the card-side unit info of the incoming
	/// card and, when the slot was filled, of the card it displaces.
	/// </summary>
	private void ReplaceUserCard(UserCard selectedUserCard, int tappedCardIndex)
	{
		var unit = unitTypeUnitMap[unitType];
		var currentUserCard = UnitUtil.FindUnitCardAtIndexFromUserCardList(userCards, unit, tappedCardIndex);

		unit.SetUserCard(selectedUserCard, tappedCardIndex);

		if(currentUserCard == null)
		{
			UnitUtil.UpdateCardUnitInfoForDrefes(new List<UserCard> { selectedUserCard }, unit);
		} else
		{
			UnitUtil.UpdateCardUnitInfoForDrefes(new List<UserCard> { selectedUserCard, currentUserCard }, unit);
		}
	}

	/// <summary>
	/// Gate before any action that leaves the current unit. Edits are pending if isUnitChanged is
	/// set or the panel's name differs from the unit's. With nothing pending, completion runs at
	/// once. Otherwise a dialog offers save, which runs completion only after a successful save, or
	/// discard; on discard, updateUnit true reloads units from the server to drop local edits
	/// before completion.
	/// </summary>
	private void CheckChangedUnit(Action completion, bool updateUnit)
	{
		Unit unit = unitTypeUnitMap[unitType];
		// The null guards make a missing unit or panel count as an unchanged name.
		bool isNameChanged = (unit != null && unitEditPanel != null && unit.Name != unitEditPanel.UnitName);
		if (isUnitChanged || isNameChanged)
		{
			DialogView dialog = PresentModalView<DialogView>(unitNotSavedDialog.gameObject, LayerDefine.LayerDepth.AlertDialogLayer);
			dialog.Initialize(
				AppLocalization.Dictionary.UnitNotSavedTitle,
				AppLocalization.Dictionary.UnitNotSavedMessage,
				delegate {
					SaveUnit(delegate {
						completion();
					});
				},
				delegate {
					if (updateUnit)
					{
						SendDrefesUnitListRequest(delegate {
							completion();
						});
					} else {
						completion();
					}
				}
			);
		}
		else
		{
			completion();
		}
	}

	/// <summary>
	/// Reloads cards and units and rebuilds unitTypeUnitMap, replacing local edits; unitType and
	/// selectingUnitType are kept, so the next panel shows the server copy of the target slot.
	/// </summary>
	private void SendDrefesUnitListRequest(Action completion)
	{
		DrefesUnitListRequest request = new DrefesUnitListRequest();
		request.LazyAssetCodeKeys = new string[] { UserCard.AssetCodeKey.List };
		CommunicateServer(request,
			delegate (ServerResponse _response) {
				var response = _response as DrefesUnitListResponse;
				assetDictionary = response.AssetDictionary;
				userCards = response.UserCards;
				cardIdSpecialEffectsMap = response.CardIdSpecialEffectsMap;
				CardUtil.SetDrefesSkill(response.DrefesSkills, userCards);
				units = response.Units;
				unitTypeUnitMap = GetUnitTypeUnitMap(units);
			
				isUnitChanged = false;
				completion();
			}
		);
	}

	/// <summary>
	/// Copies the typed name into the unit and sends type, name and card ids to the server;
	/// isUnitChanged is cleared and completion run only once the server responds.
	/// </summary>
	private void SaveUnit(Action completion)
	{
		Unit unit = unitTypeUnitMap[unitType];
		unit.Name = unitEditPanel.UnitName;

		// リーダーユニット保存時にはドレフェスチームのカードが3枚登録されていることをチェックする
		if (unitType == Unit.UnitType.First)
		{
			// Any empty slot in the first unit stops the save with an error dialog and completion
			// is not called, so a navigation waiting in CheckChangedUnit does not proceed.
			foreach (UserCard userCard in unit.UserCards)
			{
				if (userCard == null)
				{
					ShowDialogView(AppLocalization.Dictionary.UnitLackOfCardsErrorMessage);
					return;
				}
			}
		}

		var request = new DrefesUnitUpdateRequest(unitType, unit.Name, unit.CardIds());
		CommunicateServer(request,
			delegate(ServerResponse _response) {
				isUnitChanged = false;
				if (completion != null)
				{
					completion();
				}
			}
		);
	}

	/// <summary>
	/// Keeps unit.Skills in step with the leader card. With no leader, skills are emptied; with a
	/// leader of the same character as before, they are kept; otherwise the leader's character
	/// skills are fetched. Example: the leader changes from character 5 to 8, so the request
	/// carries [8] and Skills becomes the map entry for 8. Completion runs in all three cases,
	/// after the response in the last.
	/// </summary>
	public void CheckUnitSkill(UserCard previousLeaderCard, Action completion)
	{
		Unit unit = unitTypeUnitMap[unitType];
		if (unit.LeaderUserCard == null)
		{
			unit.Skills = new List<UnitSkill>();
			completion();
		}
		else if (previousLeaderCard != null && unit.LeaderUserCard.CharacterId == previousLeaderCard.CharacterId) 
		{ 
			completion();
		} 
		else 
		{
			var characterIds = new List<int>(){unit.LeaderUserCard.CharacterId};
			var request = new UnitSkillsRequest(characterIds);
			CommunicateServer(request,
				delegate(ServerResponse _response) {
					var response = _response as UnitSkillsResponse;
					unit.Skills = response.CharacterIdUnitSkillsMap[unit.LeaderUserCard.CharacterId];
					completion();
				},
				true
			);
		}
	}

	private void SlidePanel(GameObject go, Vector3 position, Action completion = null)
    {
		// EaseOutQuad tween over panelSlideTime to the given position; completion is optional and
		// runs when the tween ends.
		TweenXYZ.Add(go, panelSlideTime, position).EaseOutQuad()
			.Then(delegate {
				if (completion != null)
				{
					completion();
				}
			});
    }

	/// <summary>
	/// Maps First, Second and any other type to indices 0, 1 and 2 for the tabs and arrows (out of
	/// 3). The select button is disabled when the shown unit is already the active one.
	/// </summary>
	private void UpdateButtonVisibility()
	{
		if (unitType == Unit.UnitType.First)
		{
			ChangeUnitButtonState(0);
			arrowButton.UpdateByIndex(0, 3);
		}
		else if (unitType == Unit.UnitType.Second)
		{
			ChangeUnitButtonState(1);
			arrowButton.UpdateByIndex(1, 3);
		}
		else
		{
			ChangeUnitButtonState(2);
			arrowButton.UpdateByIndex(2, 3);
		}

		if (unitType == selectingUnitType)
		{
			unitSelectButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
	        unitSelectButton.DisableButton();
	        unitSelectButton.Label.text = AppLocalization.Dictionary.DrefesUnitSelectingButtonLabel;
		} 
		else 
		{
			unitSelectButton.ChangeButtonType(NavigationButton.ButtonType.SquareRed);
	        unitSelectButton.EnableButton();
	        unitSelectButton.Label.text = AppLocalization.Dictionary.DrefesUnitSelectButtonLabel;
		}
	}

	/// <summary>
	/// The tab of the shown unit is disabled and yellow so it cannot be re-tapped; the others are
	/// enabled and white.
	/// </summary>
	private void ChangeUnitButtonState(int index)
	{
		var buttons = new List<NavigationButton>(){unitButton1, unitButton2, unitButton3};
		for (int i = 0; i < buttons.Count; i++)
		{
			if(i == index)
			{
				buttons[i].DisableButton();
				buttons[i].ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
			} else 
			{
				buttons[i].EnableButton();
				buttons[i].ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
			}
		}
	}

	private void DisableButtons()
	{
		// The guard keeps a single blocking view even if a slide starts while one is already up.
		if (tapRestrictView == null)
		{
			tapRestrictView = PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		}
	}

	private void EnableButtons()
	{
		// Only closes a view that is open, so extra calls do nothing.
		if (tapRestrictView != null)
		{
			tapRestrictView.Close();
			tapRestrictView = null;
		}		
	}
	
	/// <summary>
	/// Indexes the server units by type, then adds an empty Unit for each type from 1 to
	/// Unit.CountPerType.Drefes that has none, so lookups by unitType always find an entry.
	/// Example: with a count of 3 and only a type-1 unit returned, types 2 and 3 get new Units. Two
	/// units of the same type make Add throw.
	/// </summary>
	private Dictionary<Unit.UnitType, Unit> GetUnitTypeUnitMap(List<Unit> units) 
    {
        var unitTypeUnitMap = new Dictionary<Unit.UnitType, Unit>();
        foreach (Unit unit in units) 
        {
            unitTypeUnitMap.Add(unit.Type, unit);
        }
        for (var i = 0; i < Unit.CountPerType.Drefes; i++) 
        {
            var unitType = (Unit.UnitType)(i + 1);
            if (!unitTypeUnitMap.ContainsKey(unitType)) 
            {
                var unit = new Unit();
                unit.Type = unitType;
                unitTypeUnitMap.Add(unitType, unit);
            }
        }
        return unitTypeUnitMap;
    }
}
