/*
 * A button that appears only when a card has special effects. Clicking it opens a modal list of
 * those effects. Initialize stores the list and sets visibility. OnClickSelf presents the modal
 * and gives it a builder that creates one prefab per effect inside the list's scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardSpecialEffectListButton : MonoBehaviour
{
	[SerializeField]
	private UIWidget cardSpecialEffectListViewItemPrefab;

	private List<CardSpecialEffect> cardSpecialEffects;

	public void Initialize(List<CardSpecialEffect> cardSpecialEffects)
	{
		this.cardSpecialEffects = cardSpecialEffects;
		// Hidden first, then shown only for a non-empty list, so a null or empty list always
		// leaves it hidden.
		GameKit.UIUtil.TrySetActive(this, isVisible: false);
		if (!ListUtil.IsNullOrEmpty(this.cardSpecialEffects))
		{
			GameKit.UIUtil.TrySetActive(this, isVisible: true);
		}
	}

	public void OnClickSelf()
	{
		// Guards the click in case the button is pressed while holding no effects.
		if (ListUtil.IsNullOrEmpty(cardSpecialEffects))
		{
			return;
		}
		ListScrollTweenView listScrollTweenView = this.ParentController().PresentModalView<ListScrollTweenView>(ListScrollTweenView.Prefab, applyShake: true, disablableMask: true);
		// The builder runs with the modal's scroll view and reads the cardSpecialEffects field,
		// not a copy.
		listScrollTweenView.Initialize(AppLocalization.Dictionary.CardSpecialEffectListTitle, delegate(ListScrollView _scrollView)
		{
			List<UIWidget> list = new List<UIWidget>();
			foreach (CardSpecialEffect cardSpecialEffect in cardSpecialEffects)
			{
				// Each row is parented to the scroll view and bound to its effect, and its
				// UIWidget is collected in list order for the scroll view to lay out.
				GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(cardSpecialEffectListViewItemPrefab.gameObject, _scrollView.gameObject);
				CardSpecialEffectViewModel component = gameObject.GetComponent<CardSpecialEffectViewModel>();
				component.BindEntityToView(cardSpecialEffect);
				UIWidget component2 = gameObject.GetComponent<UIWidget>();
				list.Add(component2);
			}
			_scrollView.Initialize(list);
		});
	}
}
