/*
 * A single card entry in a card scroll list. Initialize binds the user card and asset map to the
 * card view model, then moves the management labels for cards that are in a unit. It then applies
 * the starting info mode and hides the special-effect button until SetSpecialEffect supplies
 * effects. Setting CurrentCardInfoDisplayType both stores the mode and applies it through
 * SetCardInfoDisplayType, which hides every info panel before showing one. The locked labels and
 * special effects read the card stored by Initialize, so Initialize must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardScrollViewItem : ButtonScrollViewItem
{
	[SerializeField]
	protected CardViewModel cardViewModel;

	[SerializeField]
	protected UISprite inLockedUnitLabel;

	[SerializeField]
	protected UISprite inManagementLabel;

	[SerializeField]
	protected UISprite inLockedManagementLabel;

	[SerializeField]
	protected GameObject statusCardInfoDisplay;

	[SerializeField]
	protected GameObject idolRoadCardInfoDisplay;

	[SerializeField]
	protected GameObject lessonSkillCardInfoDisplay;

	[SerializeField]
	protected GameObject drefesSkillCardInfoDisplay;

	[SerializeField]
	protected CardListItemUnitInfoView unitInfoDisplay;

	[SerializeField]
	private CardSpecialEffectListButton cardSpecialEffectListButton;

	[SerializeField]
	private BadgeEffectFunction cardSpecialEffectListButtonEffectFunction;

	/// <summary>
	/// Backing field for CurrentCardInfoDisplayType; only the property setter keeps it in step with
	/// what is shown.
	/// </summary>
	private CardInfoDisplayTypeSwitcher.CardInfoDisplayType currentCardInfoDisplayType;

	/// <summary>
	/// Added to the management labels' local Y for cards in a unit, moving them up by 30.
	/// </summary>
	private static readonly float labelOffsetY = 30f;

	public UserCard UserCard { get; private set; }

	public CardInfoDisplayTypeSwitcher.CardInfoDisplayType CurrentCardInfoDisplayType
	{
		get
		{
			return currentCardInfoDisplayType;
		}
		set
		{
			currentCardInfoDisplayType = value;
			SetCardInfoDisplayType(value);
		}
	}

	public void Initialize(UserCard userCard, Dictionary<string, Asset> assetDictionary, CardInfoDisplayTypeSwitcher.CardInfoDisplayType currentCardInfoDisplayType = CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status)
	{
		cardViewModel.UserCard = userCard;
		cardViewModel.AssetDictionary = assetDictionary;
		// Runs before the display type is applied.
		InitializeManagementTag(userCard);
		// Goes through the property so the mode is both stored and shown; the Unit mode reads
		// cardViewModel.UserCard, which was set above.
		CurrentCardInfoDisplayType = currentCardInfoDisplayType;
		UserCard = userCard;
		// The button stays hidden until SetSpecialEffect finds effects for this card.
		GameKit.UIUtil.TrySetActive(cardSpecialEffectListButton, false);
	}

	private void InitializeManagementTag(UserCard userCard)
	{
		// With no card or no management info, the label is hidden rather than left in its prefab
		// state.
		if (userCard != null && userCard.CardManagementInfo != null)
		{
			GameKit.UIUtil.TrySetActive(inManagementLabel, userCard.CardManagementInfo.InManagement);
		}
		else
		{
			GameKit.UIUtil.TrySetActive(inManagementLabel, isVisible: false);
		}
		// The shift adds to the current local Y rather than setting it, so each call for an
		// in-unit card moves the labels up another 30.
		if (userCard != null && userCard.CardUnitInfo != null && userCard.CardUnitInfo.InUnit)
		{
			if (inManagementLabel != null)
			{
				GameKit.PositionUtil.AddLocalPositionY(inManagementLabel.gameObject, labelOffsetY);
			}
			if (inLockedManagementLabel != null)
			{
				GameKit.PositionUtil.AddLocalPositionY(inLockedManagementLabel.gameObject, labelOffsetY);
			}
		}
	}

	public void SetCardInfoDisplayType(CardInfoDisplayTypeSwitcher.CardInfoDisplayType type)
	{
		// Every panel is hidden first so that at most one stays visible; a type with no case below
		// leaves them all hidden.
		GameKit.UIUtil.TrySetActive(statusCardInfoDisplay, isVisible: false);
		GameKit.UIUtil.TrySetActive(idolRoadCardInfoDisplay, isVisible: false);
		GameKit.UIUtil.TrySetActive(lessonSkillCardInfoDisplay, isVisible: false);
		GameKit.UIUtil.TrySetActive(drefesSkillCardInfoDisplay, isVisible: false);
		unitInfoDisplay.Hide();
		switch (type)
		{
		case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status:
			GameKit.UIUtil.TrySetActive(statusCardInfoDisplay, isVisible: true);
			break;
		case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.IdolRoad:
			GameKit.UIUtil.TrySetActive(idolRoadCardInfoDisplay, isVisible: true);
			break;
		case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.LessonSkill:
			GameKit.UIUtil.TrySetActive(lessonSkillCardInfoDisplay, isVisible: true);
			break;
		case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.DrefesSkill:
			GameKit.UIUtil.TrySetActive(drefesSkillCardInfoDisplay, isVisible: true);
			break;
		case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Unit:
			// The unit panel is filled from the card each time it is shown, unlike the other
			// panels, which are only toggled.
			unitInfoDisplay.Show(cardViewModel.UserCard);
			break;
		}
	}

	public void ShowLockedLabel()
	{
		// Dereferences cardViewModel.UserCard, so Initialize must have been given a non-null card.
		// Missing unit or management info counts as not locked.
		if (cardViewModel.UserCard.CardUnitInfo == null)
		{
			GameKit.UIUtil.TrySetActive(inLockedUnitLabel, isVisible: false);
		}
		else
		{
			GameKit.UIUtil.TrySetActive(inLockedUnitLabel, cardViewModel.UserCard.CardUnitInfo.InLockedUnit);
		}
		if (cardViewModel.UserCard.CardManagementInfo == null)
		{
			GameKit.UIUtil.TrySetActive(inLockedManagementLabel, isVisible: false);
		}
		else
		{
			GameKit.UIUtil.TrySetActive(inLockedManagementLabel, cardViewModel.UserCard.CardManagementInfo.InLockedManagement);
		}
	}

	public void HideLockedLabel()
	{
		GameKit.UIUtil.TrySetActive(inLockedUnitLabel, isVisible: false);
		GameKit.UIUtil.TrySetActive(inLockedManagementLabel, isVisible: false);
	}

	public void SetSpecialEffect(CardIdSpecialEffectsMap cardIdSpecialEffectsMap)
	{
		if (cardSpecialEffectListButton == null)
		{
			return;
		}
		// If the map or card is missing, the button keeps the hidden state set by Initialize.
		if (cardIdSpecialEffectsMap != null && UserCard != null)
		{
			List<CardSpecialEffect> cardSpecialEffects = cardIdSpecialEffectsMap.Get(UserCard.CardId);
			cardSpecialEffectListButton.Initialize(cardSpecialEffects);
			// Restarts the badge effect so it plays again after the button's contents change.
			cardSpecialEffectListButtonEffectFunction.Restart();
		}
	}
}
