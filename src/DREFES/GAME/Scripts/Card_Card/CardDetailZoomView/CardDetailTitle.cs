/*
 * Fills a card detail header with the card's full name and an idol type icon, for either a
 * UserCard or a Card, through one shared sprite-name lookup.
 */
using UnityEngine;

public class CardDetailTitle : MonoBehaviour
{
    [SerializeField]
    private UISprite idolTypeIcon;
    [SerializeField]
    private UILabel fullName;

    /// <summary>
    /// 表示更新
    /// </summary>
    public void UpdateView(UserCard userCard)
    {
        fullName.text = userCard.FullName;
        idolTypeIcon.spriteName = GetIdolTypeIconSpriteName(userCard.IdolType);
        // Recomputes the icon's anchored layout right after its sprite name changes.
        idolTypeIcon.UpdateAnchors();
    }

    /// <summary>
    /// 表示更新
    /// </summary>
    public void UpdateView(Card card)
    {
        fullName.text = card.FullName;
        idolTypeIcon.spriteName = GetIdolTypeIconSpriteName(card.IdolType);
        idolTypeIcon.UpdateAnchors();
    }

    /// <summary>
    /// アイドルタイプアイコンのスプライト名を取得する
    /// </summary>
    /// <returns></returns>
    /// <param name="idolType">アイドルタイプ</param>
    private string GetIdolTypeIconSpriteName(IdolType idolType) {
        switch (idolType) {
            case IdolType.Dance:
                return "icon_dance";
            case IdolType.Vocal:
                return "icon_vocal";
            case IdolType.Perf:
                return "icon_performance";
        }
        // Any idol type other than these three falls through to an empty sprite name.
        return string.Empty;
    }
}
