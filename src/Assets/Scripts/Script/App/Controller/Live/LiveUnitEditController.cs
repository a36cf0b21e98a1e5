/*
 * Edits one live unit, the one picked by unitType from a map of all units, by letting the player
 * tap a slot and choose a card on a separate card select screen. onWillAppear copies every input
 * out of the controller parameter and finishes the transition only after the background texture
 * has loaded; onAppear then draws the unit. Tapping a slot hides this screen and opens the card
 * select controller with an empty id list, and its back action hands that same list to UpdateUnit.
 * UpdateUnit validates the choice, moves the card within or between units, redraws the panel, and
 * asks the server for unit skills only for units whose leader character changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LiveUnitEditController : AppPrefabController
{
	/// <summary>
	/// Display types offered by the switcher, in this order; the switcher's list is also handed to
	/// the card select screen.
	/// </summary>
	static List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType> cardInfoDisplayTypes =
		new List<CardInfoDisplayTypeSwitcher.CardInfoDisplayType>()
		{
			CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status,
			CardInfoDisplayTypeSwitcher.CardInfoDisplayType.IdolRoad,
			CardInfoDisplayTypeSwitcher.CardInfoDisplayType.DrefesSkill,
			CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Unit
		};

	public static class ValueKey
	{
		/// <summary>
		/// Handed to the card select screen as its sort order preference key.
		/// </summary>
		public static readonly string SortOrderTypePrefKey = "LiveUnitEdit::SortOrderType";
	}

	public static class ParameterKey
	{
		public static readonly string IdolType = "IdolType";
		public static readonly string Units = "Units";
		public static readonly string UnitTypeUnitMap = "UnitTypeUnitMap";
		public static readonly string UnitType = "UnitType";
		public static readonly string UserCards = "UserCards";
		public static readonly string CardIdSpecialEffectsMap = "CardIdSpecialEffectsMap";
		public static readonly string AssetDictionary = "AssetDictionary";
	}

	[SerializeField]
	UnitEditPanel unitEditPanel;
	[SerializeField]
	DialogView unitNotSavedDialog;
	[SerializeField]
	CardInfoDisplayTypeSwitcher cardInfoDisplayTypeSwitcher;

	List<UserCard> userCards;
	CardIdSpecialEffectsMap cardIdSpecialEffectsMap;
	List<Unit> units;
	Dictionary<Unit.UnitType, Unit> unitTypeUnitMap;
	Unit.UnitType unitType;
	IdolType idolType;
	Dictionary<string, Asset> assetDictionary;

	/// <summary>
	/// Set in the AddController callback, then read by the back action to copy its display type and
	/// to remove it.
	/// </summary>
	UnitSelectCardController childController;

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
			return "LiveUnitEditController";
		}
	}

	#region IController implementation

	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		idolType = controllerParameter.GetValue<IdolType>(ParameterKey.IdolType);
		unitTypeUnitMap = controllerParameter.GetValue<Dictionary<Unit.UnitType, Unit>>(ParameterKey.UnitTypeUnitMap);
		units = controllerParameter.GetValue<List<Unit>>(ParameterKey.Units);
		unitType = controllerParameter.GetValue<Unit.UnitType>(ParameterKey.UnitType);
		userCards = controllerParameter.GetValue<List<UserCard>>(ParameterKey.UserCards);
		cardIdSpecialEffectsMap = controllerParameter.GetValue<CardIdSpecialEffectsMap>(ParameterKey.CardIdSpecialEffectsMap);
		assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);

		cardInfoDisplayTypeSwitcher.Initialize(type =>
		{
			if (unitEditPanel != null)
			{
				unitEditPanel.OnClickChangeCardInfoDisplayType(type);
			}

		}, cardInfoDisplayTypes);

		// completion is called only inside the asset callback, so the transition does not finish
		// until the background is set.
		GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, _asset =>
		{
			SetBackgroundTexture(_asset.GetMainAsset<UnityEngine.Texture2D>());
			completion(GameKit.ControllerTransitionStatus.Completed);
		});
	}

	public override void onAppear()
	{
		unitEditPanel.OnClickUnitCardListItem = OnClickUnitCardListItem;
		// unitTypeUnitMap must contain unitType, or this indexer throws KeyNotFoundException.
		unitEditPanel.Initialize(unitTypeUnitMap[unitType], assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
		unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
	}

	#endregion

	private void OnClickUnitCardListItem(UnitCardListItem item)
	{
		// The child screen receives this list instance, and the back action passes the same
		// instance to UpdateUnit, so the ids placed in it decide the change; only the first id is
		// used.
		var selectedCardIds = new List<int>();

		var parameter = new GameKit.ControllerParameter();
		parameter.Add(UnitSelectCardController.ParameterKey.SelectedCardIds, selectedCardIds);
		parameter.Add(UnitSelectCardController.ParameterKey.UserCards, userCards);
		parameter.Add(UnitSelectCardController.ParameterKey.CardIdSpecialEffectsMap, cardIdSpecialEffectsMap);
		parameter.Add(UnitSelectCardController.ParameterKey.AssetDictionary, assetDictionary);
		parameter.Add(UnitSelectCardController.ParameterKey.FromControllerType, UnitSelectCardController.FromControllerType.LiveUnit);
		parameter.Add(UnitSelectCardController.ParameterKey.SortOrderTypePrefKey, ValueKey.SortOrderTypePrefKey);
		var additionalSortOptions = new List<string>(){AppLocalization.Dictionary.CardSortDrefesSkillOrder};
		parameter.Add(UnitSelectCardController.ParameterKey.AdditionalSort, additionalSortOptions);
		parameter.Add(UnitSelectCardController.ParameterKey.CardInfoDisplayTypes, cardInfoDisplayTypeSwitcher.CardInfoDisplayTypes);
		parameter.Add(UnitSelectCardController.ParameterKey.CurrentCardInfoDisplayType, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
		// Order matters: the display type chosen on the child is copied back before Show, so
		// UpdateUnit, which runs after the child is removed, redraws the panel with that type.
		parameter.BackKeyAction = () =>
		{
			// 戻るボタン処理
			cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType = childController.CurrentCardInfoDisplayType;
			Show();
			AppApplication.RemoveController(childController);
			UpdateUnit(selectedCardIds, item);
		};

		AppApplication.AddController<UnitSelectCardController>(parameter, _controller =>
		{
			Hide();
			childController = _controller as UnitSelectCardController;
		});
	}

	public void OnClickOkayButton()
	{
		OnClickBack();
	}

	/// <summary>
	/// Returns true when the card may go into the tapped slot. A card already in this unit passes,
	/// because ReplaceUnitCard then swaps positions. A card whose character sits in a different
	/// slot is refused with a dialog; the same character in the tapped slot itself passes, e.g.
	/// that character at index 2 and a tap on index 2 replaces it.
	/// </summary>
	bool ValidateUnit(Unit targetUnit, UserCard selectedUserCard, int indexTapped)
	{
		if (selectedUserCard == null)
		{
			return false;
		}

		if (UnitUtil.UnitContains(targetUnit, selectedUserCard.CardId))
		{
			return true;
		}

		var nextIndex = UnitUtil.CharacterIndex(targetUnit, selectedUserCard.CharacterId);
		if (UnitUtil.UnitContainsCharacter(targetUnit, selectedUserCard.CharacterId) && indexTapped != nextIndex)
		{
			ShowDialogView(AppLocalization.Dictionary.UnitSameCharacterExistsMessage);

			return false;
		}

		return true;
	}

	/// <summary>
	/// Example: the card is in slot 0 of this unit and slot 3 is tapped, so slots 0 and 3 swap. A
	/// card found in another unit is taken out of that unit, whose slot is set to null rather than
	/// exchanged. Unit info is recalculated only in the not-already-in-this-unit branch, and only
	/// for the incoming card and the card it displaced.
	/// </summary>
	void ReplaceUnitCard(Unit targetUnit, UserCard selectedUserCard, int indexTapped)
	{
		var cardId = selectedUserCard.CardId;

		// 該当隊に含まれている時カードの場所をスワップ
		if (UnitUtil.UnitContains(targetUnit, cardId))
		{
			var containedIndex = UnitUtil.CardIndex(targetUnit, cardId);
			UnitUtil.SwapCardPositionByIndex(targetUnit, indexTapped, targetUnit, containedIndex);
		}
		else
		{
			var currentUnit = unitTypeUnitMap[unitType];
			// Read before the slot is overwritten, so the card leaving the unit can be
			// recalculated below.
			var previousTappedUserCard = UnitUtil.FindUnitCardAtIndexFromUserCardList(userCards, currentUnit, indexTapped);

			// 他隊に含まれている時カードをスワップでき、画面表示に困らないように表示を変更する
			var containedUnit = FindContainedUnit(cardId);
			if (containedUnit != null)
			{
				var containedIndex = UnitUtil.CardIndex(containedUnit, cardId);
				// The card object taken from the other unit's list is placed, not the one found in
				// userCards.
				targetUnit.SetUserCard(containedUnit.UserCards[containedIndex], indexTapped);
				containedUnit.SetUserCard(null, containedIndex);
			}
			else
			{
				targetUnit.SetUserCard(selectedUserCard, indexTapped);
			}

			// ユーザカード情報の編成情報を再計算
			// 元々タップされたカードが編成されていない場合は入れ替えたカードだけを計算対象にする
			if (previousTappedUserCard == null)
			{
				UnitUtil.UpdateCardUnitInfoForLive(new List<UserCard>() { selectedUserCard }, units);
			}
			else
			{
				UnitUtil.UpdateCardUnitInfoForLive(new List<UserCard>() { selectedUserCard, previousTappedUserCard }, units);
			}
		}
	}

	/// <summary>
	/// With no selection, or a refused one, the panel is only redrawn from the unchanged unit.
	/// Otherwise every unit's leader is snapshotted before the change, so UpdateUnitSkill can tell
	/// which units got a new leader character.
	/// </summary>
	void UpdateUnit(List<int> selectedCardIds, UnitCardListItem tappedCardListItem)
	{
		var unit = unitTypeUnitMap[unitType];
		if (selectedCardIds == null || selectedCardIds.Count == 0)
		{
			unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
			unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
			return;
		}

		var indexTapped = tappedCardListItem.Index;
		// Find returns null when the id is not in userCards, and ValidateUnit then refuses the
		// change.
		var selectedUserCard = userCards.Find(uc => uc.CardId == selectedCardIds[0]);

		if (!ValidateUnit(unit, selectedUserCard, indexTapped))
		{
			unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
			unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);
			return;
		}

		// The snapshot covers every unit type, because moving a card out of another unit can
		// change that unit's leader as well.
		var previousLeaderCards = new Dictionary<Unit.UnitType, UserCard>();
		foreach (var kvp in unitTypeUnitMap)
		{
			previousLeaderCards[kvp.Key] = kvp.Value.LeaderUserCard;
		}

		ReplaceUnitCard(unit, selectedUserCard, indexTapped);

		unitEditPanel.Initialize(unit, assetDictionary, cardInfoDisplayTypeSwitcher.CurrentCardInfoDisplayType);
		unitEditPanel.SetSpecialEffects(cardIdSpecialEffectsMap);

		// The panel has just been redrawn; its skill part is refreshed again once the skills are
		// known.
		UpdateUnitSkill(previousLeaderCards, () =>
		{
			unitEditPanel.UpdateUnitSkill(unit);
		});
	}

	/// <summary>
	/// Returns the first unit, in the map's enumeration order, that holds cardId, or null.
	/// </summary>
	Unit FindContainedUnit(int cardId)
	{
		foreach (var kvp in unitTypeUnitMap)
		{
			if (UnitUtil.UnitContains(kvp.Value, cardId))
			{
				return kvp.Value;
			}
		}
		
		return null;
	}

	/// <summary>
	/// A unit with no leader gets an empty skill list. A unit whose leader has the same character
	/// id as before keeps its skills, even if the card differs. All remaining units go into one
	/// request keyed by leader character id, and each gets its skills from the response map.
	/// completion runs at once when nothing needs fetching, otherwise after the response.
	/// previousLeaderCards needs an entry for every key of unitTypeUnitMap.
	/// </summary>
	public void UpdateUnitSkill(Dictionary<Unit.UnitType, UserCard> previousLeaderCards, Action completion)
	{
		var newLeaderUnit = new List<Unit>();
		foreach (var kvp in unitTypeUnitMap)
		{
			var type = kvp.Key;
			var unit = kvp.Value;
			if (unit.LeaderUserCard == null)
			{
				unit.Skills = new List<UnitSkill>();
				continue;
			}

			// スキル取りに行かないといけない時だけ#存在して同じキャラが先頭にいる時は総当たりしないといけないので、idだけで判定
			if (previousLeaderCards[type] != null && unit.LeaderUserCard.CharacterId == previousLeaderCards[type].CharacterId)
			{
				continue;
			}

			newLeaderUnit.Add(unit);
		}

		// 先頭が同じ or 隊が空なので更新しない
		if (newLeaderUnit.Count == 0)
		{
			completion();
			return;
		}

		var request = new UnitSkillsRequest(newLeaderUnit.Select(u => u.LeaderUserCard.CharacterId).ToList());
		CommunicateServer(request, _response =>
			{
				var response = _response as UnitSkillsResponse;
				foreach (var unit in newLeaderUnit)
				{
					unit.Skills = response.CharacterIdUnitSkillsMap[unit.LeaderUserCard.CharacterId];
				}
				completion();
			});
	}
}
