/*
 * Owns the QuestCardInfo panels for a quest, one per user card that appears in the current quest's
 * card map, keyed by card id. Initialize must run first, because it creates the map the other
 * methods read, and it leaves every panel hidden. ShowCardInfo then places, refreshes and shows
 * one panel at a time.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class QuestCardInfoView : MonoBehaviour
{
    private Dictionary<int, QuestCardInfo> cardIdInfoMap = null;

    [SerializeField] private SsMotionView upBonusMotionView = null;
    [SerializeField] private QuestCardInfo cardInfoPrefab = null;

    public void Initialize(List<UserCard> userCards, UserCurrentQuest userCurrentQuest, SsAnimationAsset uiAnimationAsset)
    {
        cardIdInfoMap = new Dictionary<int, QuestCardInfo>();
        foreach (var userCard in userCards)
        {
            if (userCurrentQuest.CardIdInfoMap.ContainsKey(userCard.CardId))
            {
                // Dictionary.Add below throws on a repeated key, so each card id is expected only
                // once in userCards.
                var gameObject = GameObjectUtil.CreateGameObject(cardInfoPrefab.gameObject, this.gameObject);
                var cardInfo = gameObject.GetComponent<QuestCardInfo>();
                cardInfo.Initialize(userCard, userCurrentQuest.QuestCardId, userCurrentQuest.CardIdInfoMap[userCard.CardId].Trust, uiAnimationAsset);
                cardIdInfoMap.Add(userCard.CardId, cardInfo);
            }
        }

        HideCardInfos();
    }

    public void HideCardInfos()
    {
        foreach (var cardIdInfo in cardIdInfoMap)
        {
            cardIdInfo.Value.Hide();
        }
    }

    public void ShowCardInfo(UserCard userCard, QuestArea.LessonType mainLessonType, int trust, Vector3 position)
    {
        if (cardIdInfoMap.ContainsKey(userCard.CardId))
        {
            // Z is forced to 0 so the panel sits on the view's plane whatever depth the given
            // position had.
            position.z = 0.0f;
            var cardInfo = cardIdInfoMap[userCard.CardId];
            cardInfo.transform.localPosition = position;
            cardInfo.UpdateTrustGauge(trust);

            // The up-bonus effect appears when the lesson's idol type equals the card's idol type.
            var showUpBonus = QuestArea.GetIdolType(mainLessonType) == userCard.IdolType;
            cardInfo.Show(showUpBonus, upBonusMotionView);
        }
    }

    public void UpdateTrustGauges(List<UserCard> userCards, Dictionary<int, UserCurrentQuest.CardInfo> currentQuestCardIdInfoMap)
    {
        foreach(var userCard in userCards)
        {
            if (cardIdInfoMap.ContainsKey(userCard.CardId))
            {
                // Cards in this view's map must also be keys of the passed map, or the indexer
                // throws.
                cardIdInfoMap[userCard.CardId].UpdateTrustGauge(currentQuestCardIdInfoMap[userCard.CardId].Trust);
            }
        }
    }
}
