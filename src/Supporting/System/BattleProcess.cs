/*
 * Runs a card battle of up to five turns between the player's unit and a rival unit. In each turn
 * the player's card meets the rival card that RivalUserCardsIndexes picks for that turn, and
 * active skills adjust both cards' stats. The three stats are then scored, with a bonus for the
 * turn's idol type. By default the first side to win three turns ends the battle; with
 * isAllTurnBattle all five turns are played. DoTurn plays one turn with the player's choice, and
 * AutoPlay plays the remaining turns and chooses the cards itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// BattleProcessクラスで利用する定数
/// </summary>
public class BattleConstants
{
    /// <summary>最大ターン数</summary>
    public static readonly int MaxTurnCount = 5;

    /// <summary>3ターン対戦の場合の勝利ターン数</summary>
    public static readonly int BattleWinTurnCount = 3;

    /// <summary>同じタイプの場合のボーナス倍率</summary>
    public static readonly float SameTypeBonusRate = 1.5f;

    /// <summary>Fever!の際のボーナス倍率</summary>
    public static readonly float FeverBonusRate = 1.5f;
}

/// <summary>
/// LIVEバトルを進めるクラス
/// </summary>
public class BattleProcess
{
    /// <summary>
    /// bonusIdolTypes and rivalUserCardsIndexes are indexed by turn, so each needs an entry for
    /// every turn that will be played, up to five.
    /// </summary>
    public BattleProcess(string rivalUserName, Unit unit, string unitName, Unit rivalUnit, string rivalUnitName, List<int> rivalUserCardsIndexes, List<IdolType> bonusIdolTypes, bool isAllTurnBattle = false)
    {
        RivalUserName = rivalUserName;
        Unit = unit;
        RivalUnit = rivalUnit;
        UnitName = unitName;
        RivalUnitName = rivalUnitName;
        RivalUserCardsIndexes = rivalUserCardsIndexes;
        BonusIdolTypes = bonusIdolTypes;
        IsAllTurnBattle = isAllTurnBattle;
        TurnResults = new List<BattleTurnResult>();
        Turn = 0;
        WinsCount = 0;
        LoseCount = 0;
    }

    /// <summary>対戦相手の名前</summary>
    public string RivalUserName
    {
        get;
        private set;
    }

    public int Turn
    {
        get;
        private set;
    }

    public List<IdolType> BonusIdolTypes
    {
        get;
        private set;
    }

    public Unit Unit
    {
        get;
        private set;
    }

    public Unit RivalUnit
    {
        get;
        private set;
    }

    public string UnitName
    {
        get;
        private set;
    }

    public string RivalUnitName
    {
        get;
        private set;
    }

    public List<int> RivalUserCardsIndexes
    {
        get;
        private set;
    }

    public List<BattleTurnResult> TurnResults
    {
        get;
        private set;
    }

    public int WinsCount
    {
        get;
        private set;
    }

    public int LoseCount
    {
        get;
        private set;
    }

    public bool IsAllTurnBattle
    {
        get;
        private set;
    }

    public BattleTurnResult DoTurn(UserCard userCard)
    {
        // The rival card is chosen before Turn advances, so turn 0 uses RivalUserCardsIndexes[0].
        var rivalUserCard = CurrentRivalUserCard();
        var result = Execute(userCard, rivalUserCard, Turn);
        TurnResults.Add(result);
        Turn++;
        return result;
    }

    private BattleTurnResult Execute(UserCard userCard, UserCard rivalUserCard, int turn)
    {
        // スキル補正値を確実に適用したいので、スキル補正から得点計算までをこのメソッド内に収める
        ApplyDrefesSkills(userCard, rivalUserCard);
        var turnResult = new BattleTurnResult();

        // 点数計算
        turnResult.PointMap.Add(IdolType.Dance, ComputePoint(userCard, IdolType.Dance, turn));
        turnResult.PointMap.Add(IdolType.Vocal, ComputePoint(userCard, IdolType.Vocal, turn));
        turnResult.PointMap.Add(IdolType.Perf, ComputePoint(userCard, IdolType.Perf, turn));
        turnResult.RivalPointMap.Add(IdolType.Dance, ComputePoint(rivalUserCard, IdolType.Dance, turn));
        turnResult.RivalPointMap.Add(IdolType.Vocal, ComputePoint(rivalUserCard, IdolType.Vocal, turn));
        turnResult.RivalPointMap.Add(IdolType.Perf, ComputePoint(rivalUserCard, IdolType.Perf, turn));

        turnResult.UserCard = userCard;
        turnResult.RivalUserCard = rivalUserCard;
        // TurnCount is 1-based, while turn indexes the bonus list from 0.
        turnResult.TurnCount = turn + 1;
        turnResult.BonusIdolType = BonusIdolTypes[turn];

        // 勝敗
        if (turnResult.TotalPoint() >= turnResult.TotalRivalPoint()) {
            // This branch is also taken on a tie, and each turn increments exactly one of
            // WinsCount and LoseCount.
            turnResult.Win = true;
            WinsCount++;
        } else {
            turnResult.Win = false;
            LoseCount++;
        }

        return turnResult;
    }

    private int ComputePoint(UserCard userCard, IdolType type, int turn)
    {
        var point = 0f;

        // カードの能力値を取得
        switch (type) {
        case IdolType.Dance:
            point = userCard.Dance;
            break;
        case IdolType.Vocal:
            point = userCard.Vocal;
            break;
        case IdolType.Perf:
            point = userCard.Perf;
            break;
        }

        // ボーナスが適用されるか
        if (BonusIdolTypes[turn] == type) {
            // Example: a Vocal of 1001 on a Vocal bonus turn gives 1501.5, which is floored to
            // 1501; the other stats keep their value, and any other type scores 0.
            point *= BattleConstants.SameTypeBonusRate;
        }

        return Mathf.FloorToInt(point);
    }

    /// <summary>スキルによる能力値の増減</summary>
    private void ApplyDrefesSkills(UserCard userCard, UserCard rivalUserCard)
    {
        // ユニットスキルの効果値を加味した能力値を取得する
        float dance = userCard.DanceWithUnitSkill;
        float vocal = userCard.VocalWithUnitSkill;
        float perf = userCard.PerfWithUnitSkill;
        float rivalDance = rivalUserCard.DanceWithUnitSkill;
        float rivalVocal = rivalUserCard.VocalWithUnitSkill;
        float rivalPerf = rivalUserCard.PerfWithUnitSkill;

        // アクティブ特技の補正値の計算
        if (userCard.DrefesSkill != null && userCard.DrefesSkill.Happened) {
            // An Up skill raises its owner's stat and a Down skill lowers the opponent's stat. The
            // amount is the affected card's own Dance, Vocal or Perf times EffectRate, added to or
            // taken from the unit-skill value.
            var effectRate = userCard.DrefesSkill.EffectRate;
            switch (userCard.DrefesSkill.Type) {
            case DrefesSkill.SkillType.DanceUp:
                dance += userCard.Dance * effectRate;
                break;
            case DrefesSkill.SkillType.VocalUp:
                vocal += userCard.Vocal * effectRate;
                break;
            case DrefesSkill.SkillType.PerfUp:
                perf += userCard.Perf * effectRate;
                break;
            case DrefesSkill.SkillType.DanceDown:
                rivalDance -= rivalUserCard.Dance * effectRate;
                break;
            case DrefesSkill.SkillType.VocalDown:
                rivalVocal -= rivalUserCard.Vocal * effectRate;
                break;
            case DrefesSkill.SkillType.PerfDown:
                rivalPerf -= rivalUserCard.Perf * effectRate;
                break;
            }
        }

        if (rivalUserCard.DrefesSkill != null && rivalUserCard.DrefesSkill.Happened) {
            var effectRate = rivalUserCard.DrefesSkill.EffectRate;
            switch (rivalUserCard.DrefesSkill.Type) {
            case DrefesSkill.SkillType.DanceUp:
                rivalDance += rivalUserCard.Dance * effectRate;
                break;
            case DrefesSkill.SkillType.VocalUp:
                rivalVocal += rivalUserCard.Vocal * effectRate;
                break;
            case DrefesSkill.SkillType.PerfUp:
                rivalPerf += rivalUserCard.Perf * effectRate;
                break;
            case DrefesSkill.SkillType.DanceDown:
                dance -= userCard.Dance * effectRate;
                break;
            case DrefesSkill.SkillType.VocalDown:
                vocal -= userCard.Vocal * effectRate;
                break;
            case DrefesSkill.SkillType.PerfDown:
                perf -= userCard.Perf * effectRate;
                break;
            }
        }

        // The floored results are written back into the card objects only after both skills have
        // been applied, so every adjustment uses the stats as they were on entry; ComputePoint
        // then reads these written values. Example: Dance 1000, DanceWithUnitSkill 1100, the
        // player's own DanceUp at 0.2 and the rival's DanceDown at 0.1 give 1100 + 200 - 100 =
        // 1200.
        userCard.Dance = Mathf.FloorToInt(dance);
        userCard.Vocal = Mathf.FloorToInt(vocal);
        userCard.Perf = Mathf.FloorToInt(perf);
        rivalUserCard.Dance = Mathf.FloorToInt(rivalDance);
        rivalUserCard.Vocal = Mathf.FloorToInt(rivalVocal);
        rivalUserCard.Perf = Mathf.FloorToInt(rivalPerf);
    }

    public IdolType CurrentBonusIdolType()
    {
        // Valid only while Turn is below the length of BonusIdolTypes, so not after the last
        // listed turn has been played; CurrentRivalUserCard has the same limit on
        // RivalUserCardsIndexes.
        return BonusIdolTypes[Turn];
    }

    public UserCard CurrentRivalUserCard()
    {
        return RivalUnit.UserCards[RivalUserCardsIndexes[Turn]];
    }

    public bool IsBattleEnded()
    {
        // In all-turn mode only the turn count ends the battle, so play continues after a side
        // reaches three wins.
        if (IsAllTurnBattle) {
            return Turn >= BattleConstants.MaxTurnCount;
        }

        return WinsCount >= BattleConstants.BattleWinTurnCount || LoseCount >= BattleConstants.BattleWinTurnCount;
    }

    public bool IsWin()
    {
        // After five played turns, each adding one win or one loss, one side has at least three,
        // so this also decides all-turn battles. For example, W L W L W ends with three wins.
        return WinsCount >= BattleConstants.BattleWinTurnCount;
    }

    public bool CanDoTurn()
    {
        // Example: in default mode, W W W ends the battle at Turn 3, so CanDoTurn is false even
        // though turns remain.
        return Turn < BattleConstants.MaxTurnCount && !IsBattleEnded();
    }

    public void AutoPlay(List<BattleSelectCardButton> cardButtons)
    {
        // Turns are played by the index i, starting from the current Turn. Turn itself does not
        // advance, but WinsCount and LoseCount do, so in default mode the loop stops once a side
        // has three wins.
        for (int i = Turn; i < BattleConstants.MaxTurnCount; i++) {
            if (IsBattleEnded()) {
                break;
            }

            var rivalUserCard = RivalUnit.UserCards[RivalUserCardsIndexes[i]];
            var cardButton = ChooseSelectCardButton(cardButtons, BonusIdolTypes[i]);
            var userCard = cardButton.UserCard;
            TurnResults.Add(Execute(userCard, rivalUserCard, i));
            // Marking the button as used stops ChooseSelectCardButton from picking the same card
            // on a later turn.
            cardButton.UseCard();
        }
    }

    /// <summary>ボーナスが適用されるアイドルタイプが利用済みでなければ合致するカードを返す。なければボーナスの無いカードを返す</summary>
    public BattleSelectCardButton ChooseSelectCardButton(List<BattleSelectCardButton> cardButtons, IdolType bonusIdolType)
    {
        // The first pass returns the first unused card of the bonus type. The second pass falls
        // back to the first unused card of any type, and the result is null when every card is
        // used.
        foreach (var card in cardButtons) {
            if (!(!card.IsUsed && card.UserCard.IdolType == bonusIdolType)) {
                continue;
            }

            return card;
        }

        foreach (var card in cardButtons) {
            if (!card.IsUsed) {
                return card;
            }
        }

        return null;
    }

    // 出場できなかったカードの一覧
    public List<UserCard> RemainingUserCards()
    {
        var remainingCards = new List<UserCard>();
        var usedUserCards = new List<UserCard>();
        // Played cards are found with List.Contains, which compares the cards stored in
        // TurnResults by Equals.
        foreach (var turnResult in TurnResults) {
            usedUserCards.Add(turnResult.UserCard);
        }

        foreach (var userCard in Unit.UserCards) {
            if (!usedUserCards.Contains(userCard)) {
                remainingCards.Add(userCard);
            }
        }

        return remainingCards;
    }

    // 出場しなかったライバルのカードの一覧
    public List<UserCard> RemainingRivalUserCards()
    {
        var remainingCards = new List<UserCard>();
        var usedUserCards = new List<UserCard>();
        foreach (var turnResult in TurnResults) {
            usedUserCards.Add(turnResult.RivalUserCard);
        }

        // Works the same way as RemainingUserCards, but on the rival unit and the rival cards
        // recorded in TurnResults.
        foreach (var userCard in RivalUnit.UserCards) {
            if (!usedUserCards.Contains(userCard)) {
                remainingCards.Add(userCard);
            }
        }

        return remainingCards;
    }
}
