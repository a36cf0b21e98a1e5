/*
 * List item that shows a card, moving its name label to the title label's spot when the card's
 * title is blank.
 */
using GameKit;
using UnityEngine;

public class GachaDetailCardSmallScrollViewItem : MonoBehaviour
{
    [SerializeField] private CardViewModel cardViewModel;
    [SerializeField] private UILabel titleLabel;
    [SerializeField] private UILabel nameLabel;

    public void Initialize(Card card)
    {
        cardViewModel.Card = card;
        if (StringUtil.IsNullOrWhiteSpace(card.Title))
        {
            nameLabel.transform.localPosition = titleLabel.transform.localPosition;
        }
    }
}
