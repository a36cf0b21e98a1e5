/*
 * One row of the gacha result list showing a card's name, its index and a new marker; UpdateView
 * keeps the card in Card.
 */
using GameKit;
using UnityEngine;

public class GachaResultScrollViewItem : ButtonScrollViewItem
{
  [SerializeField]
  private UILabel Name;

  [SerializeField]
  GameObject NewImage;

  [SerializeField]
  private UILabel CardIndex;

  #region Property variables
  public Card Card { get; private set; }
  #endregion

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void UpdateView(Card card)
  {
    Card = card;

    Name.SetText(Card.Name);

    CardIndex.SetText(Card.CardIndex);

    // The new marker is optional, but the name and index labels are not checked.
    if(NewImage != null)
    {
      NewImage.gameObject.SetActive(Card.IsNew);
    }
  }
  #endregion

}
