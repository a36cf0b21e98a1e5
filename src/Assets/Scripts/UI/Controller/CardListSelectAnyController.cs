/*
 * Card list that lets the user toggle any number of cards, keyed by card ID. Each toggle redraws
 * every item's selected mark. The submit button turns red and enabled when at least one card is
 * chosen, and gray and disabled when none is. Subclasses supply Submit and
 * PostRefreshSelectedStatus.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardListSelectAnyController : CardListController
{
    [SerializeField] private NavigationButton submitButton;
    protected Dictionary<int, UserCard> selectedCards = new Dictionary<int, UserCard>();

    protected override void PostSetupScrollView()
    {
        // Runs after every scroll view rebuild, so selections kept in selectedCards survive a
        // re-sort and are redrawn on the new items.
        submitButton.OnSelected = OnClickSubmit;
        RefreshSelectedStatus();
    }

    protected override void OnClickScrollViewItem(ScrollViewItem item)
    {
        UserCard userCard = ComponentUtil.GetComponent<CardViewModel>(item.gameObject).UserCard;
        // The check before Add keeps each card ID unique, so Add never meets a duplicate key.
        if (IsSelectedCard(userCard)) {
            selectedCards.Remove(userCard.CardId);
        } else {
            selectedCards.Add(userCard.CardId, userCard);
        }
        RefreshSelectedStatus();
    }

    private void RefreshSelectedStatus()
    {
        foreach (var item in scrollViewItems) {
            var userCard = item.GetComponent<CardViewModel>().UserCard;
            var viewFunction = item.gameObject.GetComponent<CardSelectedFunction>();
            if (IsSelectedCard(userCard)) {
                viewFunction.ChangeSelected(true);
            } else {
                viewFunction.ChangeSelected(false);
            }
        }
        if (selectedCards.Count > 0) {
            submitButton.ChangeButtonType(NavigationButton.ButtonType.SquareRed);
            submitButton.EnableButton();
        } else {
            submitButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
            submitButton.DisableButton();
        }
        PostRefreshSelectedStatus();
    }

    protected virtual void PostRefreshSelectedStatus()
    {
    }
    private bool IsSelectedCard(UserCard card)
    {
        return selectedCards.ContainsKey(card.CardId);
    }

    protected void RefreshListWithServerDataAndClearSelected()
    {
        RefreshListWithServerData(() => {
            // Selections are cleared only after the server answers, then the marks and submit
            // button are redrawn.
            selectedCards.Clear();
            RefreshSelectedStatus();
        });
    }

    public void OnClickSubmit()
    {
        Submit();
    }

    protected virtual void Submit()
    {
    }
}
