/*
 * Manages the live unit formation screen, which has one panel per idol type (Dance, Vocal, Perf)
 * that the user pages through by swipe, arrows or type buttons. onWillAppear either restores the
 * state passed back from the edit controller or fetches units and cards from the server. It then
 * calls ChangePanel to build the unit-type map and the panel. Every navigation path goes through
 * CheckChangedUnit, which offers to save or discard when isUnitChanged is set. SlideLeft and
 * SlideRight tween the old panel out and the new one in while a modal view blocks taps. Auto
 * selection replaces the current type's units and refetches leader skills, and SaveUnit sends
 * every unit slot in a fixed layout.
 */
using System;
using System.Collections.Generic;
using GameKit;
using Uween;
using UnityEngine;

public class LiveUnitController : AppPrefabController
{
	/// <summary>
	/// These keys form the parameter that the edit controller's back action passes to this
	/// controller; IsEditing marks a return from editing.
	/// </summary>
	public class ParameterKey
	{
		public static readonly string IsEditing = "IsEditing";

		public static readonly string IsUnitChanged = "IsUnitChanged";

		public static readonly string AssetDictionary = "AssetDictionary";

		public static readonly string IdolType = "IdolType";

		public static readonly string UserCards = "UserCards";

		public static readonly string CardIdSpecialEffectsMap = "CardIdSpecialEffectsMap";

		public static readonly string Units = "Units";

		public static readonly string UnitType = "UnitType";

		public static readonly string BeforeUnitCardIds = "BeforeUnitCardIds";
	}

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Unit";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "LiveUnitController";
		}
	}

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
	private UIButton danceButton;

	[SerializeField]
	private UIButton vocalButton;

	[SerializeField]
	private UIButton perfButton;

	[SerializeField]
	private SwipeEventListener swipeEventListener;

	[SerializeField]
	private ArrowButton arrowButton;

	[SerializeField]
	private LiveUnitPanel danceUnitPanelPrefab;

	[SerializeField]
	private LiveUnitPanel vocalUnitPanelPrefab;

	[SerializeField]
	private LiveUnitPanel perfUnitPanelPrefab;

	[SerializeField]
	private DialogView unitNotSavedDialog;

	private Dictionary<string, Asset> assetDictionary;

	private List<UserCard> userCards;

	private CardIdSpecialEffectsMap cardIdSpecialEffectsMap;

	private List<Unit> units;

	private Dictionary<Unit.UnitType, Unit> unitTypeUnitMap;

	private IdolType idolType;

	private LiveUnitPanel unitPanel;

	private bool isUnitChanged;

	private PlainView tapRestrictView;

	/// <summary>
	/// Duration in seconds of each panel tween.
	/// </summary>
	private float panelSlideTime = 0.4f;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		idolType = IdolType.Dance;
		isUnitChanged = false;
		bool flag = false;
		if (controllerParameter != null)
		{
			flag = controllerParameter.GetValue<bool>(ParameterKey.IsEditing);
			isUnitChanged = controllerParameter.GetValue<bool>(ParameterKey.IsUnitChanged);
		}
		// On return from editing, state is restored from the parameter without a server call. The
		// carried isUnitChanged is ORed with whether the edited unit's card ids now differ in id
		// or order from those captured before editing.
		if (flag)
		{
			assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
			userCards = controllerParameter.GetValue<List<UserCard>>(ParameterKey.UserCards);
			cardIdSpecialEffectsMap = controllerParameter.GetValue<CardIdSpecialEffectsMap>(ParameterKey.CardIdSpecialEffectsMap);
			idolType = controllerParameter.GetValue<IdolType>(ParameterKey.IdolType);
			units = controllerParameter.GetValue<List<Unit>>(ParameterKey.Units);
			List<int> value = controllerParameter.GetValue<List<int>>(ParameterKey.BeforeUnitCardIds);
			Unit.UnitType value2 = controllerParameter.GetValue<Unit.UnitType>(ParameterKey.UnitType);
			// ChangePanel must run before the ContainsKey check, because it rebuilds
			// unitTypeUnitMap from the restored units.
			ChangePanel();
			if (unitTypeUnitMap.ContainsKey(value2))
			{
				isUnitChanged = isUnitChanged || !UnitUtil.IsSameIdSameOrder(value, unitTypeUnitMap[value2].CardIds());
			}
			Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, delegate(Asset _asset)
			{
				SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
				completion(ControllerTransitionStatus.Completed);
			});
			return;
		}
		RaidLiveUnitListRequest request = new RaidLiveUnitListRequest();
		request.LazyAssetCodeKeys = new string[2]
		{
			UserCard.AssetCodeKey.List,
			UserCard.AssetCodeKey.Icon
		};
		CommunicateServerOnWillAppear(request, delegate(ServerResponse _response)
		{
			RaidLiveUnitListResponse raidLiveUnitListResponse = _response as RaidLiveUnitListResponse;
			assetDictionary = raidLiveUnitListResponse.AssetDictionary;
			userCards = raidLiveUnitListResponse.UserCards;
			cardIdSpecialEffectsMap = raidLiveUnitListResponse.CardIdSpecialEffectsMap;
			CardUtil.SetDrefesSkill(raidLiveUnitListResponse.DrefesSkills, userCards);
			units = raidLiveUnitListResponse.Units;
			// A fresh entry starts on Dance unless the caller passes an IdolType.
			if (controllerParameter != null && controllerParameter.ContainsKey(ParameterKey.IdolType))
			{
				idolType = controllerParameter.GetValue<IdolType>(ParameterKey.IdolType);
			}
			ChangePanel();
			Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, delegate(Asset _asset)
			{
				SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
				completion(ControllerTransitionStatus.Completed);
			});
		}, completion);
	}

	public override void onAppear()
	{
		UpdateButtonVisibility();
		// The swipe listener receives the right handler first, while the arrow button receives the
		// left handler first.
		swipeEventListener.Initialize(OnClickRightButton, OnClickLeftButton);
		arrowButton.Initialize(OnClickLeftButton, OnClickRightButton);
	}

	public void OnClickBackButton()
	{
		CheckChangedUnit(delegate
		{
			// Unity's Invoke calls the method with this name on this component after 0.1 seconds,
			// so the string must match an existing method name.
			Invoke("OnClickBack", 0.1f);
		}, false);
	}

	public void OnClickMenuButton()
	{
		CheckChangedUnit(delegate
		{
			Invoke("ShowGlobalMenu", 0.1f);
		}, false);
	}

	private void ShowGlobalMenu()
	{
		this.PresentModalView<GlobalMenuView>(GlobalMenuView.Prefab);
	}

	public void OnClickLeftButton()
	{
		CheckChangedUnit(delegate
		{
			// At Dance a left move does nothing. Vocal moves to Dance and Perf moves to Vocal, and
			// then the panel slides.
			switch (idolType)
			{
			case IdolType.Dance:
				return;
			case IdolType.Vocal:
				idolType = IdolType.Dance;
				break;
			case IdolType.Perf:
				idolType = IdolType.Vocal;
				break;
			}
			SlideLeft();
		}, true);
	}

	public void OnClickRightButton()
	{
		CheckChangedUnit(delegate
		{
			// Mirrors the left move: Dance moves to Vocal, Vocal moves to Perf, and Perf returns
			// without sliding.
			switch (idolType)
			{
			case IdolType.Dance:
				idolType = IdolType.Vocal;
				break;
			case IdolType.Vocal:
				idolType = IdolType.Perf;
				break;
			case IdolType.Perf:
				return;
			}
			SlideRight();
		}, true);
	}

	public void OnClickAutoButton()
	{
		// Leader cards and skills are captured in map enumeration order before the replacement, so
		// UpdateUnitSkills can compare them by position.
		List<UserCard> previousLeaderCards = new List<UserCard>();
		foreach (Unit value3 in unitTypeUnitMap.Values)
		{
			previousLeaderCards.Add(value3.LeaderUserCard);
		}
		List<List<UnitSkill>> previousUnitSkills = new List<List<UnitSkill>>();
		foreach (Unit value4 in unitTypeUnitMap.Values)
		{
			previousUnitSkills.Add(value4.Skills);
		}
		List<Unit> newUnits = UnitUtil.SelectAutoLiveUnits(Service<UserService>.SharedInstance.User, userCards, idolType);
		// Only the units of the current idol type are replaced. The map and panel are then
		// rebuilt, and the cards' unit info is updated.
		units = UnitUtil.ReplaceSameIdolTypeUnits(units, newUnits, idolType);
		unitTypeUnitMap = UnitUtil.ConvertToMap(units, idolType);
		unitPanel.Initialize(unitTypeUnitMap, idolType, assetDictionary, OnClickAutoButton, OnClickSaveButton, OnClickEdit);
		UnitUtil.UpdateCardUnitInfoForLive(userCards, units);
		// isUnitChanged is set only after skills are resolved, which may follow a server round
		// trip.
		UpdateUnitSkills(previousLeaderCards, previousUnitSkills, delegate
		{
			unitPanel.UpdateUnitSkills(unitTypeUnitMap);
			isUnitChanged = true;
		});
	}

	public void UpdateUnitSkills(List<UserCard> previousLeaderCards, List<List<UnitSkill>> previousUnitSkills, Action completion)
	{
		// For the unit at each position num, the previous skills are restored by position. Its
		// leader's character id is queued when that position had no previous leader or the
		// character differs. For example, previous leader characters 5 and 7 against new ones 5
		// and 9 queue only 9.
		List<int> characterIds = new List<int>();
		int num = 0;
		foreach (Unit value in unitTypeUnitMap.Values)
		{
			if (value.LeaderUserCard != null)
			{
				if (ListUtil.IsIndexInside(previousUnitSkills, num))
				{
					value.Skills = previousUnitSkills[num];
				}
				if (ListUtil.IsNullOrEmpty(previousLeaderCards) || !ListUtil.IsIndexInside(previousLeaderCards, num) || previousLeaderCards[num] == null || value.LeaderUserCard.CharacterId != previousLeaderCards[num].CharacterId)
				{
					characterIds.Add(value.LeaderUserCard.CharacterId);
				}
			}
			num++;
		}
		// When no leader changed, no request is sent and completion runs synchronously.
		if (characterIds.Count > 0)
		{
			UnitSkillsRequest request = new UnitSkillsRequest(characterIds);
			CommunicateServer(request, delegate(ServerResponse _response)
			{
				Dictionary<int, List<UnitSkill>> characterIdUnitSkillsMap = (_response as UnitSkillsResponse).CharacterIdUnitSkillsMap;
				foreach (Unit value2 in unitTypeUnitMap.Values)
				{
					if (value2.LeaderUserCard != null && characterIds.Contains(value2.LeaderUserCard.CharacterId))
					{
						// The indexer throws if the response lacks a requested character id.
						value2.Skills = characterIdUnitSkillsMap[value2.LeaderUserCard.CharacterId];
					}
				}
				completion();
			}, true);
		}
		else
		{
			completion();
		}
	}

	public void OnClickSaveButton(Action completion)
	{
		SaveUnit(completion);
	}

	public void SendLiveUnitListRequest(Action completion)
	{
		RaidLiveUnitListRequest request = new RaidLiveUnitListRequest();
		request.LazyAssetCodeKeys = new string[2]
		{
			UserCard.AssetCodeKey.List,
			UserCard.AssetCodeKey.Icon
		};
		CommunicateServer(request, delegate(ServerResponse _response)
		{
			RaidLiveUnitListResponse raidLiveUnitListResponse = _response as RaidLiveUnitListResponse;
			assetDictionary = raidLiveUnitListResponse.AssetDictionary;
			userCards = raidLiveUnitListResponse.UserCards;
			cardIdSpecialEffectsMap = raidLiveUnitListResponse.CardIdSpecialEffectsMap;
			CardUtil.SetDrefesSkill(raidLiveUnitListResponse.DrefesSkills, userCards);
			units = raidLiveUnitListResponse.Units;
			// Reloading from the server discards local edits. The panel is not rebuilt here; a
			// later slide rebuilds the map from the reloaded units.
			isUnitChanged = false;
			completion();
		});
	}

	public void OnClickEdit(Unit.UnitType unitType)
	{
		// A missing unit type gets an empty Unit, added to both the map and units, so the edit
		// controller has a unit to fill.
		if (!unitTypeUnitMap.ContainsKey(unitType))
		{
			Unit unit = new Unit();
			unit.IdolType = idolType;
			unit.Type = unitType;
			unitTypeUnitMap.Add(unitType, unit);
			units.Add(unit);
		}
		// These ids are captured before editing so that the returning onWillAppear can detect
		// changes.
		List<int> beforeUnitCardIds = unitTypeUnitMap[unitType].CardIds();
		ControllerParameter controllerParameter = new ControllerParameter();
		controllerParameter.Add(LiveUnitEditController.ParameterKey.UserCards, userCards);
		controllerParameter.Add(LiveUnitEditController.ParameterKey.CardIdSpecialEffectsMap, cardIdSpecialEffectsMap);
		controllerParameter.Add(LiveUnitEditController.ParameterKey.IdolType, idolType);
		controllerParameter.Add(LiveUnitEditController.ParameterKey.Units, units);
		controllerParameter.Add(LiveUnitEditController.ParameterKey.UnitTypeUnitMap, unitTypeUnitMap);
		controllerParameter.Add(LiveUnitEditController.ParameterKey.UnitType, unitType);
		controllerParameter.Add(LiveUnitEditController.ParameterKey.AssetDictionary, assetDictionary);
		controllerParameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
		// The back key relaunches this controller in editing mode with the current state, the
		// edited unit type and its earlier card ids.
		controllerParameter.BackKeyAction = delegate
		{
			AppApplication.SwitchController<LiveUnitController>(new ControllerParameter
			{
				{
					ParameterKey.IsEditing,
					true
				},
				{
					ParameterKey.IsUnitChanged,
					isUnitChanged
				},
				{
					ParameterKey.UserCards,
					userCards
				},
				{
					ParameterKey.CardIdSpecialEffectsMap,
					cardIdSpecialEffectsMap
				},
				{
					ParameterKey.IdolType,
					idolType
				},
				{
					ParameterKey.AssetDictionary,
					assetDictionary
				},
				{
					ParameterKey.Units,
					units
				},
				{
					ParameterKey.UnitType,
					unitType
				},
				{
					ParameterKey.BeforeUnitCardIds,
					beforeUnitCardIds
				},
				{
					AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets,
					true
				}
			});
		};
		AppApplication.SwitchController<LiveUnitEditController>(controllerParameter);
	}

	public void OnClickDanceButton()
	{
		if (idolType != IdolType.Dance)
		{
			CheckChangedUnit(delegate
			{
				idolType = IdolType.Dance;
				SlideLeft();
			}, true);
		}
	}

	public void OnClickVocalButton()
	{
		if (idolType != IdolType.Vocal)
		{
			CheckChangedUnit(delegate
			{
				IdolType idolType2 = idolType;
				idolType = IdolType.Vocal;
				// Vocal is the middle page, so arriving from Dance slides right and arriving from
				// Perf slides left.
				if (idolType2 == IdolType.Dance)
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

	public void OnClickPerfButton()
	{
		if (idolType != IdolType.Perf)
		{
			CheckChangedUnit(delegate
			{
				idolType = IdolType.Perf;
				SlideRight();
			}, true);
		}
	}

	private void SaveUnit(Action completion)
	{
		List<int> list = new List<int>();
		// Builds a flat id list of Unit.CountPerType.Live slots in unit type order, starting at
		// type value 1. Each missing type contributes UnitConstants.CardsCount zeros. For example,
		// if types 1 and 3 exist and 2 is missing, the list holds type 1's ids, then CardsCount
		// zeros, then type 3's ids.
		for (int i = 0; i < Unit.CountPerType.Live; i++)
		{
			Unit.UnitType key = (Unit.UnitType)(i + 1);
			if (unitTypeUnitMap.ContainsKey(key))
			{
				list.AddRange(unitTypeUnitMap[key].CardIds());
				continue;
			}
			for (int j = 0; j < UnitConstants.CardsCount; j++)
			{
				list.Add(0);
			}
		}
		RaidLiveUnitUpdateAllRequest request = new RaidLiveUnitUpdateAllRequest(idolType, list);
		CommunicateServer(request, delegate
		{
			// The unsaved flag is cleared only in the response callback; completion is optional.
			isUnitChanged = false;
			if (completion != null)
			{
				completion();
			}
		});
	}

	private void SlideLeft()
	{
		// The old panel tweens to the right anchor and is destroyed when it arrives, while the new
		// panel starts at the left anchor and moves to center. idolType must already hold the new
		// type, because the map and prefab are chosen from it.
		LiveUnitPanel previousPanel = unitPanel;
		SlidePanel(previousPanel.gameObject, unitPanelRightPositionTransform.localPosition, delegate
		{
			UnityEngine.Object.Destroy(previousPanel.gameObject);
		});
		// Taps stay blocked from here until the new panel reaches center.
		DisableButtons();
		UpdateButtonVisibility();
		unitTypeUnitMap = UnitUtil.ConvertToMap(units, idolType);
		GameObject newPanel = GameObjectUtil.CreateGameObject(GetUnitPanelPrefab(idolType), unitPanelParent.gameObject);
		unitPanel = newPanel.GetComponent<LiveUnitPanel>();
		unitPanel.transform.localPosition = unitPanelLeftPositionTransform.localPosition;
		unitPanel.Initialize(unitTypeUnitMap, idolType, assetDictionary, OnClickAutoButton, OnClickSaveButton, OnClickEdit);
		SlidePanel(newPanel, unitPanelCenterPositionTransform.localPosition, delegate
		{
			EnableButtons();
		});
	}

	private void SlideRight()
	{
		// Mirror of SlideLeft: the old panel leaves to the left anchor and the new panel enters
		// from the right.
		LiveUnitPanel previousPanel = unitPanel;
		SlidePanel(previousPanel.gameObject, unitPanelLeftPositionTransform.localPosition, delegate
		{
			UnityEngine.Object.Destroy(previousPanel.gameObject);
		});
		DisableButtons();
		UpdateButtonVisibility();
		unitTypeUnitMap = UnitUtil.ConvertToMap(units, idolType);
		GameObject newPanel = GameObjectUtil.CreateGameObject(GetUnitPanelPrefab(idolType), unitPanelParent.gameObject);
		unitPanel = newPanel.GetComponent<LiveUnitPanel>();
		unitPanel.transform.localPosition = unitPanelRightPositionTransform.localPosition;
		unitPanel.Initialize(unitTypeUnitMap, idolType, assetDictionary, OnClickAutoButton, OnClickSaveButton, OnClickEdit);
		SlidePanel(newPanel, unitPanelCenterPositionTransform.localPosition, delegate
		{
			EnableButtons();
		});
	}

	private void ChangePanel()
	{
		// Replaces the panel immediately, with no animation, and places the new one at center.
		if (unitPanel != null)
		{
			UnityEngine.Object.Destroy(unitPanel.gameObject);
		}
		unitTypeUnitMap = UnitUtil.ConvertToMap(units, idolType);
		GameObject newPanel = GameObjectUtil.CreateGameObject(GetUnitPanelPrefab(idolType), unitPanelParent.gameObject);
		unitPanel = newPanel.GetComponent<LiveUnitPanel>();
		unitPanel.transform.localPosition = unitPanelCenterPositionTransform.localPosition;
		unitPanel.Initialize(unitTypeUnitMap, idolType, assetDictionary, OnClickAutoButton, OnClickSaveButton, OnClickEdit);
	}

	private void CheckChangedUnit(Action completion, bool updateUnit)
	{
		if (isUnitChanged)
		{
			// The save choice saves and then proceeds. The other choice refetches units before
			// proceeding only when updateUnit is true, so discarded edits do not carry to another
			// panel.
			DialogView view = this.PresentModalView<DialogView>(unitNotSavedDialog.gameObject, LayerDefine.LayerDepth.AlertDialogLayer);
			view.Initialize(AppLocalization.Dictionary.UnitNotSavedTitle, AppLocalization.Dictionary.UnitNotSavedMessage, delegate
			{
				SaveUnit(delegate
				{
					completion();
				});
			}, delegate
			{
				if (updateUnit)
				{
					SendLiveUnitListRequest(delegate
					{
						completion();
					});
				}
				else
				{
					completion();
				}
			});
		}
		else
		{
			completion();
		}
	}

	private void UpdateButtonVisibility()
	{
		if (idolType == IdolType.Dance)
		{
			// Arrow pages are indexed 0 to 2 out of 3. The button for the current type is
			// disabled.
			arrowButton.UpdateByIndex(0, 3);
		}
		else if (idolType == IdolType.Vocal)
		{
			arrowButton.UpdateByIndex(1, 3);
		}
		else
		{
			arrowButton.UpdateByIndex(2, 3);
		}
		danceButton.isEnabled = idolType != IdolType.Dance;
		vocalButton.isEnabled = idolType != IdolType.Vocal;
		perfButton.isEnabled = idolType != IdolType.Perf;
	}

	private void DisableButtons()
	{
		// Only one blocking view exists at a time; repeated calls keep the existing one.
		if (tapRestrictView == null)
		{
			tapRestrictView = this.PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		}
	}

	private void EnableButtons()
	{
		if (tapRestrictView != null)
		{
			tapRestrictView.Close();
			tapRestrictView = null;
		}
	}

	private void SlidePanel(GameObject go, Vector3 position, Action completion = null)
	{
		// The position eases out quadratically over panelSlideTime, and completion runs when the
		// tween ends.
		TweenXYZ.Add(go, panelSlideTime, position).EaseOutQuad().Then(delegate
		{
			if (completion != null)
			{
				completion();
			}
		});
	}

	private GameObject GetUnitPanelPrefab(IdolType idolType)
	{
		switch (idolType)
		{
		case IdolType.Dance:
			return danceUnitPanelPrefab.gameObject;
		case IdolType.Vocal:
			return vocalUnitPanelPrefab.gameObject;
		case IdolType.Perf:
			return perfUnitPanelPrefab.gameObject;
		default:
			return null;
		}
	}
}
