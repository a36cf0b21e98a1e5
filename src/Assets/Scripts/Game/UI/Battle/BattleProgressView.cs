/*
 * Fills one slot per battle turn. Played turns show both cards and the result. Later turns show
 * the remaining cards only when requested; otherwise they show empty slots with just the turn's
 * bonus type.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleProgressView : MonoBehaviour
{
    [SerializeField]
    List<BattleProgressViewTurnInfo> turnInfos;

    public void Initialize(BattleProcess battleProcess, Dictionary<string, Asset> assetDictionary, bool showRemainingUserCards = false)
    {
        var remainingUserCards = battleProcess.RemainingUserCards();
        var remainingRivalUserCards = battleProcess.RemainingRivalUserCards();
        // turnInfos and BonusIdolTypes need at least MaxTurnCount entries. Remaining cards are
        // indexed from the first unplayed turn: with two turn results, slot 3 uses
        // remainingUserCards[1].
        for (int i = 0; i < BattleConstants.MaxTurnCount; i++)
        {
            IdolType bonusidolType = battleProcess.BonusIdolTypes[i];
            if (i < battleProcess.TurnResults.Count)
            {
                turnInfos[i].Initialize(battleProcess.TurnResults[i].UserCard, battleProcess.TurnResults[i].RivalUserCard, bonusidolType, assetDictionary, battleProcess.TurnResults[i].Win);
            }
            else
            {
                var index = (i - battleProcess.TurnResults.Count);
                if (showRemainingUserCards && index < remainingUserCards.Count && index < remainingRivalUserCards.Count)
                {
                    turnInfos[i].Initialize(remainingUserCards[index], remainingRivalUserCards[index], bonusidolType, assetDictionary, null);
                }
                else
                {
                    turnInfos[i].Initialize(null, null, bonusidolType, assetDictionary, null);
                }
            }
        }
    }
}
