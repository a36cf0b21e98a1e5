/*
 * Drives a screen for editing a list of units. The player pages between units, puts cards into
 * slots and saves, while subclasses supply the server request, the unit list built from the
 * response, saving, validation and the updating of each card's unit info. onWillAppear loads the
 * units through LoadUnits before it reports the transition complete, and onAppear then builds the
 * first panel. Later changes rebuild that panel through UpdateView. Tapping a card opens
 * UnitSelectCardController as a child, and OnFinishSelectNewCard applies its choice. Edits set
 * isCurrentUnitChanged, and CheckUnitChanged then asks to save or discard before the player moves
 * to another unit, the menu or back.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public abstract class EditUnitsController : AppPrefabController {
	public static class ParameterKey {
		/// <summary>
		/// Optional one-based index of the unit to select first; 0 or a missing key keeps the
		/// list's default selection.
		/// </summary>
		public static readonly string SelectedUnitTypeId = "SelectedUnitTypeId";
	}

	[SerializeField]      protected   SlidePanelView                 slidePanelView;
	[SerializeField]      private     GameObject                     panelParent;
	[SerializeField]      private     GameObject                     panelPrefab;
	[SerializeField]      private     SwipeEventListener             swipeEventListener;
	[SerializeField]      private     GameObject                     uiLayer;
	[SerializeField]      private     List<NavigationButton>         unitButtons;
	[SerializeField]      private     DialogView                     unitNotSavedDialog;
	[SerializeField]      private     CardInfoDisplayTypeSwitcher    cardInfoDisplayTypeSwitcher;
	[SerializeField]      private     ArrowButton                    arrowButton;
	/// <summary>
	/// Handed to the switcher in onWillAppear; this class only reads it, so any value comes from a
	/// subclass.
	/// </summary>
	protected             List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>
	                                  cardInfoDisplayTypes;
	/// <summary>
	/// Latest server response; its AssetDictionary feeds every panel and the card select screen.
	/// </summary>
	protected             ServerResponse response;
	/// <summary>
	/// Indexed by OnFinishSelectNewCard and AutoOrganizeUnit, but never assigned in this class.
	/// </summary>
	protected             List<UserCard> userCards;
	protected             SelectableUnitList units;
	/// <summary>
	/// Set after a card change or auto organize and cleared by a load or a completed save;
	/// CheckUnitChanged shows the unsaved dialog only while it is true.
	/// </summary>
	protected             bool        isCurrentUnitChanged;
	/// <summary>
	/// Panel showing units.Selected; null before onAppear and briefly inside UpdateView, which is
	/// why the switcher callback checks it.
	/// </summary>
	protected             UnitEditPanel
	                                  currentPanel;
	/// <summary>
	/// Blocking modal shown while a slide plays; it is non-null exactly while taps are restricted.
	/// </summary>
	protected             PlainView   tapRestrictView;
	protected             UnitSelectCardController.FromControllerType
	                                  fromControllerType;
	protected             List<string>
	                                  additionalOrder;

	/// <summary>
	/// LoadUnits sends this request and passes the response to CreateUnits to get the list of
	/// units.
	/// </summary>
	protected abstract    ServerRequest
	                                  CreateRequest();
	protected abstract    SelectableUnitList
	                                  CreateUnits(ServerResponse response);
	/// <summary>
	/// Callers clear isCurrentUnitChanged and continue navigation only inside completion, so the
	/// unit stays marked changed until it is called.
	/// </summary>
	protected abstract    void        SaveUnit(Unit unit, Action completion);
	/// <summary>
	/// A false result makes OnClickSaveUnit return without saving.
	/// </summary>
	protected abstract    bool        ValidateUnit(Unit unit);
	/// <summary>
	/// Receives the cards whose unit membership changed: the chosen card, that card plus the one it
	/// replaced, or the whole userCards list after auto organize.
	/// </summary>
	protected abstract    void        UpdateCardUnitInfo(List<UserCard> _userCards);

	/// <summary>
	/// Wires the switcher so that type changes go to whichever panel is current, then reports
	/// completion only after the units arrive, so units is set by the time onAppear runs.
	/// </summary>
	public override void onWillAppear(ControllerParameter controllerParameter,
	                                  Action<IControllerTransitionStatus> completion) {
		var selectedUnitTypeId = 0;
		if( controllerParameter != null && controllerParameter.ContainsKey(ParameterKey.SelectedUnitTypeId) ) {
			selectedUnitTypeId = controllerParameter.GetValue<int>(ParameterKey.SelectedUnitTypeId);
		}
		cardInfoDisplayTypeSwitcher.Initialize (
			type => { if (currentPanel != null) { currentPanel.OnClickChangeCardInfoDisplayType(type); } },
			cardInfoDisplayTypes
		);
		LoadUnits(() => {
			completion(GameKit.ControllerTransitionStatus.Completed);
		}, selectedUnitTypeId);
	}

	/// <summary>
	/// On the first load, selectedUnitTypeId is treated as one-based, so 2 selects index 1. A
	/// reload keeps the current SelectedIndex and redraws, because a panel already exists.
	/// </summary>
	protected void LoadUnits(Action completion, int selectedUnitTypeId = 0) {
		var request = CreateRequest();
		CommunicateServer( request, _response => {
			// New data replaces any in-memory edits, so the unsaved flag resets.
			isCurrentUnitChanged	= false;
			this.response			= _response;
			if( units != null ) {
				var selectedUnitIndex	= units.SelectedIndex;
				units					= CreateUnits(_response);
				units.Select(selectedUnitIndex);
				UpdateView();
			}
			else {
				units	= CreateUnits( _response );
				if( selectedUnitTypeId != 0 ) {
					units.Select( selectedUnitTypeId - 1 );
				}
			}
			if( completion != null ) {
				completion();
			}
		});
	}

	/// <summary>
	/// InitializeView reads units.Selected, so the units must already be loaded here.
	/// </summary>
	public override void onAppear() {
		InitializeView();
	}

	/// <summary>
	/// Instantiates a panel under panelParent, routes its card taps, auto button and save button to
	/// this class, and lets each card item swipe between units.
	/// </summary>
	private UnitEditPanel CreatePanel( Unit unit ) {
		var panel = GameObjectUtil.CreateGameObject( panelPrefab, panelParent ).GetComponent<UnitEditPanel>();
		panel.OnClickUnitCardListItem	= OnClickUnitCard;
		panel.OnAutoUnit				= OnClickAutoOrganizeUnit;
		panel.OnSaveUnit				= OnClickSaveUnit;
		panel.Initialize( unit, response.AssetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType );
		foreach( var item in panel.UnitCardListItems ) {
			item.SetSwipeEvent( OnClickGoRightButton, OnClickGoLeftButton );
		}
		return panel;
	}

	private void InitializeView() {
		var i = 0;
		foreach( var unitButton in unitButtons ) {
			// Each button captures its own copy of the index; capturing the shared i would make
			// every button jump to the final count.
			var index			= i;
			unitButton.OnSelected	= () => OnClickJumpUnitButton( index );
			i += 1;
		}

		swipeEventListener.Initialize( OnClickGoRightButton, OnClickGoLeftButton );
		arrowButton.Initialize( OnClickGoLeftButton, OnClickGoRightButton );

		var panel	= CreatePanel( units.Selected );
		slidePanelView.Initialize( panel.gameObject );
		currentPanel = panel;

		UpdateButtonStatus();
	}
	
	/// <summary>
	/// Destroys the current panel before building one for units.Selected, so only one panel is left
	/// when it returns; subclasses may extend it.
	/// </summary>
	protected virtual void UpdateView() {
		if( currentPanel != null ) {
			UnityEngine.GameObject.Destroy( currentPanel.gameObject );
			currentPanel = null;
		}
		currentPanel	= CreatePanel( units.Selected );
		slidePanelView.Initialize( currentPanel.gameObject );
		UpdateButtonStatus();
    }
    
    private void UpdateButtonStatus() {
        this.arrowButton.UpdateByIndex(this.units.SelectedIndex, this.units.Count);
		ChangeUnitButtonState(units.SelectedIndex);
	}

	/// <summary>
	/// The button at the selected index is disabled and yellow, and every other one is enabled and
	/// white; e.g. with index 1 of three buttons, buttons 0 and 2 are white.
	/// </summary>
	private void ChangeUnitButtonState( int index ) {
		for( var i = 0; i < unitButtons.Count; ++i ) {
			if( i == index ) {
				unitButtons[i].DisableButton();
				unitButtons[i].ChangeButtonType( NavigationButton.ButtonType.SquareYellow );
			}
			else {
				unitButtons[i].EnableButton();
				unitButtons[i].ChangeButtonType( NavigationButton.ButtonType.SquareWhite );
			}
		}
	}

	/// <summary>
	/// Runs completion at once when nothing changed. Otherwise it shows the unsaved dialog: save
	/// runs completion once SaveUnit finishes, while cancel either reloads the units first,
	/// dropping the edit, or runs completion with the edit left in memory.
	/// </summary>
	private void CheckUnitChanged( Action completion, bool reloadOnCancel ) {
		if( !isCurrentUnitChanged ) {
			completion();
			return;
		}

		var saveAction	= new Action( ()	=> { SaveUnit( units.Selected, () => {
			completion();
			isCurrentUnitChanged	= false;
		}); });
		var cancelAction = reloadOnCancel
			? new Action( () => { LoadUnits(completion); } )
			: completion;
		var dialog		= PresentModalView<DialogView>( unitNotSavedDialog.gameObject,
		                                                LayerDefine.LayerDepth.AlertDialogLayer, reusable : true, adjustDepth : true );
		dialog.Initialize( AppLocalization.Dictionary.UnitNotSavedTitle, AppLocalization.Dictionary.UnitNotSavedMessage, saveAction, cancelAction );
	}
	
	/// <summary>
	/// With no leader, skills are cleared. A leader of the same character as previousLeaderCard
	/// keeps its current skills. Any other leader has its character's skills fetched, and
	/// completion waits for the response.
	/// </summary>
	public void CheckUnitSkill(UserCard previousLeaderCard, Action completion) {
		var unit = this.units.Selected;
		if( unit.LeaderUserCard == null ) {
			unit.Skills = new List<UnitSkill>();
			completion();
			return;
		}
		if( !(previousLeaderCard != null && unit.LeaderUserCard.CharacterId == previousLeaderCard.CharacterId) ) {
			var characterIds = new List<int>{unit.LeaderUserCard.CharacterId};
			var request = new UnitSkillsRequest(characterIds);

			this.CommunicateServer( request, _response => {
				unit.Skills			= (_response as UnitSkillsResponse).CharacterIdUnitSkillsMap[unit.LeaderUserCard.CharacterId];
				completion();
			}, true);
			return;
		}
			
		completion();
	}
	
	/// <summary>
	/// Opens the card select screen as a child and hands it an empty SelectedCardIds list. On back,
	/// the action restores this screen, carries the child's display type back, removes the child
	/// and applies the ids it reads from param.
	/// </summary>
	private void OnClickUnitCard( UnitCardListItem tappedUnitCardItem ) {
		UnitSelectCardController childController = null;
		var param		= new ControllerParameter();
		param.Add( UnitSelectCardController.ParameterKey.SelectedCardIds, new List<int>() );
		param.Add( UnitSelectCardController.ParameterKey.UserCards, userCards );
		param.Add( UnitSelectCardController.ParameterKey.AssetDictionary, response.AssetDictionary );
		param.Add( UnitSelectCardController.ParameterKey.FromControllerType, fromControllerType );
		param.Add( UnitSelectCardController.ParameterKey.SortOrderTypePrefKey, QuestUnitController.ValueKey.SortOrderTypePrefKey );
		param.Add( UnitSelectCardController.ParameterKey.AdditionalSort, additionalOrder );	
		param.Add( UnitSelectCardController.ParameterKey.CardInfoDisplayTypes, this.cardInfoDisplayTypeSwitcher.CardInfoDisplayTypes );
		param.Add( UnitSelectCardController.ParameterKey.CurrentCardInfoDisplayType, this.cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType );
		this.AddUnitSpecificParamsForUnitSelectCardController(param);
		param.BackKeyAction = () => {
			// childController is assigned only in the AddController callback below.
			this.cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType = childController.CurrentCardInfoDisplayType;
			Show();
			AppApplication.RemoveController( childController );
			var selectedCardIds = param.GetValue<List<int>>( UnitSelectCardController.ParameterKey.SelectedCardIds );
			OnFinishSelectNewCard( selectedCardIds, tappedUnitCardItem );
		};
  
		AppApplication.AddController<UnitSelectCardController>( param, _controller => {
			Hide();
			childController = _controller as UnitSelectCardController;
        });
    }

	/// <summary>
	/// Hook for subclasses to add parameters before the card select screen opens; it adds nothing
	/// by default.
	/// </summary>
	protected virtual void AddUnitSpecificParamsForUnitSelectCardController( ControllerParameter param ) {
    }

	/// <summary>
	/// An empty selection only redraws. A card already in the unit swaps places with the tapped
	/// slot, e.g. picking the card in slot 3 after tapping slot 0 swaps slots 0 and 3. A card whose
	/// character sits in another slot is refused with a message, and any other card replaces the
	/// tapped slot.
	/// </summary>
	private void OnFinishSelectNewCard( List<int> selectedCardIds, UnitCardListItem tappedUnitCardItem ) {
		var finishWithoutSelect = (selectedCardIds.Count == 0);
		if( finishWithoutSelect ) {
			UpdateView();
			return;
		}
		
		var selectedCardId		= selectedCardIds[0];
		var selectedUserCard	= this.userCards[0];
		foreach( var card in this.userCards ) {
			if( card.CardId == selectedCardId ) {
				selectedUserCard = card;
				break;
			}
		}
		var unit				= this.units.Selected;
		// The leader is captured before any change so that CheckUnitSkill can tell whether the
		// leader's character changed.
		var previousLeaderCard	= unit.LeaderUserCard;
		var selectedCardIndex	= tappedUnitCardItem.Index;

		if( UnitUtil.UnitContains(unit, selectedCardId) ) {
			var index = UnitUtil.CardIndex(unit, selectedCardId);
			UnitUtil.SwapCardPositionByIndex( unit, selectedCardIndex, unit, index );
		}
		else {
			if( UnitUtil.UnitContainsCharacter( unit, selectedUserCard.CharacterId ) ) {
				var index = UnitUtil.CharacterIndex( unit, selectedUserCard.CharacterId );
				if( selectedCardIndex != index ) {
					ShowDialogView(AppLocalization.Dictionary.UnitSameCharacterExistsMessage, null);
					UpdateView();
					return;
				}
			}
			
			// 選択したカードがユニットのないカードの場合
			var previousUserCard    = UnitUtil.FindUnitCardAtIndexFromUserCardList( this.userCards, unit, selectedCardIndex );
			// previousUserCard is found before SetUserCard overwrites the slot, so it still names
			// the card being replaced.
			unit.SetUserCard( selectedUserCard, selectedCardIndex );

			if( previousUserCard == null ) {
				this.UpdateCardUnitInfo( new List<UserCard>{selectedUserCard} );
			}
			else {
				this.UpdateCardUnitInfo( new List<UserCard>{selectedUserCard, previousUserCard} );
			}
		}
		// The skill update may arrive after a server response, while UpdateView below runs at
		// once.
		this.CheckUnitSkill( previousLeaderCard, () => { currentPanel.UpdateUnitSkill( unit ); } );
		UpdateView();
		isCurrentUnitChanged	= true;
	}

    protected virtual void OnClickAutoOrganizeUnit() {
        this.AutoOrganizeUnit();
    }

	/// <summary>
	/// Fills slots from index 0 in the order returned by SelectAutoProduceUnitCards, leaving out
	/// one character's cards when excludedCharacterId is given. Slots past the returned count keep
	/// their old cards.
	/// </summary>
	protected void AutoOrganizeUnit(Action completion = null, int? excludedCharacterId = null) {
		var leaderUserCard	= units.Selected.LeaderUserCard;
        List<UserCard> autoSelectSource;
        if (excludedCharacterId == null) {
            autoSelectSource = this.userCards;
        } else {
            autoSelectSource = new List<UserCard>();
            foreach(var userCard in this.userCards) {
                if (userCard.CharacterId != excludedCharacterId.Value) {
                    autoSelectSource.Add(userCard);
                }
            }
        }
		var autoUserCards	= UnitUtil.SelectAutoProduceUnitCards( autoSelectSource );

		var cardsIndex = 0;
		foreach( var card in autoUserCards ) {
			units.Selected.SetUserCard( card, cardsIndex );
			cardsIndex += 1;
		}
		CheckUnitSkill( leaderUserCard, () => {
			currentPanel.UpdateUnitSkill( units.Selected );
			UpdateView();
			isCurrentUnitChanged = true;
			if( completion != null ) {
				completion();
			}
		});
		// Runs immediately, before any skill request sent by CheckUnitSkill has answered.
		UpdateCardUnitInfo( userCards );
	}

	private void OnClickSaveUnit() {
		if (!this.ValidateUnit(this.units.Selected)) {
			return;
		}
		SaveUnit( units.Selected, () => { isCurrentUnitChanged = false; } );
	}

	/// <summary>
	/// Slides right for a higher index and left for a lower one; tapping the current unit does
	/// nothing.
	/// </summary>
	public void OnClickJumpUnitButton( int index ) {
		if( units.SelectedIndex == index ) return;

		if( index > units.SelectedIndex ) {
			OnClickGoButton( slidePanelView.GoRight, index );
		}
		else {
			OnClickGoButton( slidePanelView.GoLeft, index );
		}
	}

	public void OnClickGoLeftButton() {
		if( units.HasPrevious ) {
			OnClickGoButton( slidePanelView.GoLeft, units.SelectedIndex - 1 );
		}
	}

	public void OnClickGoRightButton() {
		if( units.HasNext ) {
			OnClickGoButton( slidePanelView.GoRight, units.SelectedIndex + 1 );
		}
	}

	/// <summary>
	/// After the unsaved check, where cancel reloads the units, this selects the target unit,
	/// blocks taps and slides in a new panel. When the slide ends, UpdateView rebuilds the panel
	/// and taps are unblocked.
	/// </summary>
	private void OnClickGoButton( Action<GameObject, Action> goAction, int gotoUnitIndex ) {
		CheckUnitChanged( () => {
			units.Select(gotoUnitIndex);
			DisableButtons();
			var panel	= CreatePanel(this.units.Selected);
			goAction( panel.gameObject, () => {
				UpdateView();
				EnableButtons();
			});
		}, true );
	}

	/// <summary>
	/// Presents the blocking modal only once, so repeated calls still leave a single view.
	/// </summary>
	private void DisableButtons() {
		if( tapRestrictView == null ) {
			tapRestrictView = PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		}
	}

	private void EnableButtons() {
		if( tapRestrictView != null ) {
			tapRestrictView.Close();
			tapRestrictView = null;
		}
	}
	
	/// <summary>
	/// Cancel here keeps unsaved edits in memory. The menu opens 0.1 seconds later through Invoke
	/// by method name, so renaming ShowGlobalMenu breaks it.
	/// </summary>
	public void OnClickMenu() {
		CheckUnitChanged( () => {
			Invoke( "ShowGlobalMenu", 0.1f );
		}, false );
	}

	private void ShowGlobalMenu() {
		PresentModalView<GlobalMenuView>( GlobalMenuView.Prefab, true );
	}

	/// <summary>
	/// Once the unsaved check finishes, OnClickBack is invoked by name 0.1 seconds later, with
	/// cancel keeping edits.
	/// </summary>
	public void OnClickBackButton() {
		CheckUnitChanged( () => {
			Invoke( "OnClickBack", 0.1f );
		}, false );
	}
}
