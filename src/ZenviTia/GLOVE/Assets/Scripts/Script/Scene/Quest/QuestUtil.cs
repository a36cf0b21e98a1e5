/*
 * Rebuilds each area's card list from the current quest's area-to-card-id map, looking cards up by
 * id in the full card list.
 */
using System.Collections.Generic;

/// <summary>
/// クエスト画面の補助
/// </summary>
public static class QuestUtil
{
    /// <summary>
    /// 現在のクエストの状態(エリアごとのカードID)に合わせて、各エリアに配置されたカードを並べ直す
    /// 状態にエリアの情報が無い場合、そのエリアは元のままにする
    /// </summary>
    public static void ArrangeCards(List<QuestArea> questAreas, UserCurrentQuest userCurrentQuest, List<UserCard> allUserCards)
    {
        if (questAreas == null || userCurrentQuest == null || userCurrentQuest.AreaIdCardIdsMap == null || allUserCards == null)
        {
            return;
        }

        var cardIdUserCardMap = new Dictionary<int, UserCard>();
        foreach (UserCard userCard in allUserCards)
        {
            // For duplicate ids the first card in allUserCards is used.
            if (userCard != null && !cardIdUserCardMap.ContainsKey(userCard.CardId))
            {
                cardIdUserCardMap.Add(userCard.CardId, userCard);
            }
        }

        foreach (QuestArea questArea in questAreas)
        {
            List<int> cardIds;
            // Areas missing from the map, or with a null list on either side, keep their cards.
            if (questArea == null || questArea.UserCards == null || !userCurrentQuest.AreaIdCardIdsMap.TryGetValue(questArea.Id, out cardIds) || cardIds == null)
            {
                continue;
            }
            // The area's list is rebuilt in map order; ids with no card are dropped, so ids [3, 9,
            // 5] with no card 9 give cards 3 and 5.
            questArea.UserCards.Clear();
            foreach (int cardId in cardIds)
            {
                UserCard userCard;
                if (cardIdUserCardMap.TryGetValue(cardId, out userCard))
                {
                    questArea.UserCards.Add(userCard);
                }
            }
        }
    }
}
