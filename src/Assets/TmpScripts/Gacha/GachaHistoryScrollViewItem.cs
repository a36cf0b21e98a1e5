/*
 * List row for one history card. UpdateView keeps the card for later reads through Card and writes
 * its name and index to the labels. It shows the new mark only when that object is assigned and
 * the card is flagged new.
 */
using UnityEngine;

/// <summary>
/// ガチャ履歴用スクロールビューアイテム
/// </summary>
public class GachaHistoryScrollViewItem : ButtonScrollViewItem
{
    [SerializeField]
    private UILabel Name;

    [SerializeField]
    private GameObject NewImage;

    [SerializeField]
    private UILabel CardIndex;

    public Card Card {get; private set;}

    /// <summary>
    /// ビューの更新
    /// </summary>
    /// <param name="card">このビューに関わるカード</param>
    public void UpdateView(Card card)
    {
        Card = card;
        Name.SetText(Card.Name);
        CardIndex.SetText(Card.CardIndex);
        if (NewImage != null)
        {
            NewImage.gameObject.SetActive(Card.IsNew);
        }
    }
}
