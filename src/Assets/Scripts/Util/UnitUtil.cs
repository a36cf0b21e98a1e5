/*
 * Builds and maintains card units. Auto selection sorts a copy of the cards by one criterion, then
 * TakeDifferentCharacter greedily keeps up to CardsCount cards with distinct CharacterId.
 * SelectAutoLiveUnits repeats that pick so each unit draws from the cards the previous one left
 * over. The remaining helpers find slots and cards in a unit, compare id lists, and rewrite each
 * card's CardUnitInfo after units change, keeping its unit-type lists and InUnit flag in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnitUtil
{
    public static List<UserCard> SelectAutoProduceUnitCards(List<UserCard> userCards)
    {
        List<UserCard> userCardList1 = new List<UserCard>();
        List<UserCard> userCardList2 = new List<UserCard>();
        foreach (UserCard userCard in userCards)
        {
            // Cards still below LimitLevel go first, each group by rarity descending, so a
            // lower-rarity card that can still level outranks a higher-rarity capped card.
            if (userCard.Level < userCard.LimitLevel)
                userCardList1.Add(userCard);
            else
                userCardList2.Add(userCard);
        }
        userCardList1.Sort(UserCardList.Comparison.ByRareTypeDESC);
        userCardList2.Sort(UserCardList.Comparison.ByRareTypeDESC);
        userCardList1.AddRange((IEnumerable<UserCard>)userCardList2);
        return UnitUtil.TakeDifferentCharacter(UnitConstants.CardsCount, userCardList1);
    }

    public static List<UserCard> SelectAutoDrefesUnitCards(List<UserCard> userCards)
    {
        return UnitUtil.SelectAutoUnitCards(userCards);
    }

    public static List<UserCard> SelectAutoUnitCards(List<UserCard> userCards)
    {
        // Sorting a copy leaves the caller's list order untouched.
        List<UserCard> userCardList = new List<UserCard>((IEnumerable<UserCard>)userCards);
        userCardList.Sort(UserCardList.Comparison.ByTotalPointDESC);
        return UnitUtil.TakeDifferentCharacter(UnitConstants.CardsCount, userCardList);
    }

    public static List<UserCard> SelectAutoLiveUnitCards(List<UserCard> userCards, IdolType idolType)
    {
        List<UserCard> userCardList = new List<UserCard>((IEnumerable<UserCard>)userCards);
        // An IdolType with no case leaves the copy in input order.
        switch (idolType)
        {
            case IdolType.Dance:
                userCardList.Sort(UserCardList.Comparison.ByDanceDESC);
                break;
            case IdolType.Vocal:
                userCardList.Sort(UserCardList.Comparison.ByVocalDESC);
                break;
            case IdolType.Perf:
                userCardList.Sort(UserCardList.Comparison.ByPerfDESC);
                break;
        }
        return UnitUtil.TakeDifferentCharacter(UnitConstants.CardsCount, userCardList);
    }

    public static List<Unit> SelectAutoLiveUnits(User user, List<UserCard> userCards, IdolType idolType)
    {
        List<Unit> unitList = new List<Unit>();
        List<UserCard> userCardList = new List<UserCard>((IEnumerable<UserCard>)userCards);
        switch (idolType)
        {
            case IdolType.Dance:
                userCardList.Sort(UserCardList.Comparison.ByDanceDESC);
                break;
            case IdolType.Vocal:
                userCardList.Sort(UserCardList.Comparison.ByVocalDESC);
                break;
            case IdolType.Perf:
                userCardList.Sort(UserCardList.Comparison.ByPerfDESC);
                break;
        }
        // Each pass builds one unit with UnitType index + 1, so the first unit gets type value 1.
        // Cards skipped for a repeated character or a full unit stay in sort order for the next
        // pass; when cards run out, later units get shorter lists, down to none.
        for (int index = 0; index < UnitConstants.MaxLiveUnitsCountPerIdolType; ++index)
        {
            List<UserCard> remainingUserCards = new List<UserCard>();
            List<UserCard> userCardList1 = UnitUtil.TakeDifferentCharacter(UnitConstants.CardsCount, userCardList, remainingUserCards);
            Unit unit = new Unit(user.Id, (Unit.UnitType)(index + 1), userCardList1, idolType);
            // remainingUserCards is a fresh list each pass, so the working list is replaced by
            // exactly the leftovers.
            userCardList.Clear();
            userCardList.AddRange((IEnumerable<UserCard>)remainingUserCards);
            unitList.Add(unit);
        }
        return unitList;
    }

    /// <summary>
    /// Greedy in input order: a card is kept while fewer than count are kept and no kept card
    /// shares its CharacterId. Characters [1, 1, 2] with count 2 keep the first 1 and the 2, and
    /// the second 1 goes to remainingUserCards when that list is given. After count is reached,
    /// every later card goes there.
    /// </summary>
    private static List<UserCard> TakeDifferentCharacter(int count, List<UserCard> userCards, List<UserCard> remainingUserCards = null)
    {
        List<UserCard> userCardList = new List<UserCard>();
        foreach (UserCard userCard in userCards)
        {
            if (userCardList.Count < count && !UnitUtil.HasSameCharacter(userCardList, userCard.CharacterId))
                userCardList.Add(userCard);
            else if (remainingUserCards != null)
                remainingUserCards.Add(userCard);
        }
        return userCardList;
    }

    private static bool HasSameCharacter(List<UserCard> userCards, int characterId)
    {
        foreach (UserCard userCard in userCards)
        {
            if (userCard.CharacterId == characterId)
                return true;
        }
        return false;
    }

    public static void SwapCardPositionByIndex(Unit unit1, int cardIndex1, Unit unit2, int cardIndex2)
    {
        // Only indices at or above CardsCount are rejected. The card in the first slot is saved
        // before it is overwritten, so both units may be the same unit to swap within it.
        if (cardIndex1 >= UnitConstants.CardsCount || cardIndex2 >= UnitConstants.CardsCount)
            return;
        UserCard userCard = unit1.UserCards[cardIndex1];
        unit1.SetUserCard(unit2.UserCards[cardIndex2], cardIndex1);
        unit2.SetUserCard(userCard, cardIndex2);
    }

    /// <summary>
    /// Empty slots are skipped but still counted. When no card matches, the result is the slot
    /// count, one past the last index, rather than -1; CharacterIndex does the same.
    /// </summary>
    public static int CardIndex(Unit unit, int cardId)
    {
        int num = 0;
        foreach (UserCard otherCard in unit.UserCards)
        {
            if (otherCard != null && otherCard.CardId == cardId)
                return num;
            ++num;
        }
        return num;
    }

    public static int CharacterIndex(Unit unit, int characterId)
    {
        int num = 0;
        foreach (UserCard otherCard in unit.UserCards)
        {
            if (otherCard != null && otherCard.CharacterId == characterId)
                return num;
            ++num;
        }
        return num;
    }

    public static bool UnitContains(Unit unit, int cardId)
    {
        // Membership is checked through CardIds(), not by walking UserCards.
        foreach (int cardId1 in (IEnumerable<int>)unit.CardIds())
        {
            if (cardId1 == cardId)
                return true;
        }
        return false;
    }

    public static bool UnitContainsCharacter(Unit unit, int characterId)
    {
        foreach (UserCard otherCard in unit.UserCards)
        {
            if (otherCard != null && otherCard.CharacterId == characterId)
                return true;
        }
        return false;
    }

    public static Dictionary<Unit.UnitType, Unit> ConvertToMap(List<Unit> units, IdolType idolType)
    {
        Dictionary<Unit.UnitType, Unit> dictionary = new Dictionary<Unit.UnitType, Unit>();
        foreach (Unit unit in units)
        {
            if (unit != null && unit.IdolType == idolType)
                dictionary.Add(unit.Type, unit);
        }
        return dictionary;
    }

    /// <summary>
    /// Equal only when the lengths match and every position holds the same id.
    /// </summary>
    public static bool IsSameIdSameOrder(List<int> ids1, List<int> ids2)
    {
        if (ids1.Count != ids2.Count)
            return false;
        for (int index = 0; index < ids1.Count; ++index)
        {
            if (ids1[index] != ids2[index])
                return false;
        }
        return true;
    }

    /// <summary>
    /// True when every id in ids1 appears somewhere in ids2, with repeats not counted: [1, 1]
    /// against [1] is true, and an empty ids1 is true.
    /// </summary>
    public static bool IsIncluded(List<int> ids1, List<int> ids2)
    {
        using (List<int>.Enumerator enumerator1 = ids1.GetEnumerator())
        {
            while (enumerator1.MoveNext())
            {
                int current1 = enumerator1.Current;
                bool flag = false;
                using (List<int>.Enumerator enumerator2 = ids2.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        if (current1 == enumerator2.Current)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Each entry of ids1 found in ids2 counts once, so repeats in ids1 all count: [1, 1, 2]
    /// against [1] gives 2.
    /// </summary>
    public static int IncludedCount(List<int> ids1, List<int> ids2)
    {
        int num = 0;
        foreach (int id1 in ids1)
        {
            foreach (int id2 in ids2)
            {
                if (id1 == id2)
                {
                    ++num;
                    break;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Units of other idol types keep their order and newUnits are appended after them; newUnits
    /// are not filtered by idol type.
    /// </summary>
    public static List<Unit> ReplaceSameIdolTypeUnits(List<Unit> units, List<Unit> newUnits, IdolType idolType)
    {
        List<Unit> unitList = new List<Unit>();
        foreach (Unit unit in units)
        {
            if (unit.IdolType != idolType)
                unitList.Add(unit);
        }
        unitList.AddRange((IEnumerable<Unit>)newUnits);
        return unitList;
    }

    public static bool IsAllCardSet(Unit unit)
    {
        // An empty UserCards list counts as fully set.
        foreach (UserCard userCard in unit.UserCards)
        {
            if (userCard == null)
                return false;
        }
        return true;
    }

    public static UserCard FindLiveUnitLeaderCard(List<Unit> units)
    {
        // The leader is the first slot of the first unit, and it may itself be null when that slot
        // is empty.
        if (units != null && units.Count > 0 && units[0].UserCards != null && units[0].UserCards.Count > 0)
            return units[0].UserCards[0];
        else
            return null;
    }

    /// <summary>
    /// Maps the unit's slot back to the instance in userCards with the same CardId. An empty slot
    /// or no match gives null.
    /// </summary>
    public static UserCard FindUnitCardAtIndexFromUserCardList(List<UserCard> userCards, Unit unit, int tappedCardIndex)
    {
        UserCard userCard = unit.UserCards[tappedCardIndex];
        if (userCard == null)
        {
            return null;
        }
        using (List<UserCard>.Enumerator enumerator = userCards.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UserCard current = enumerator.Current;
                if (current.CardId == unit.UserCards[tappedCardIndex].CardId)
                    return current;
            }
        }
        return null;
    }

    public static void UpdateCardUnitInfoForQuest(List<UserCard> userCards, Unit unit)
    {
        using (List<UserCard>.Enumerator enumerator = userCards.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UserCard current = enumerator.Current;
                // The unit's type is always removed first and added back only if the unit still
                // holds the card, so the list stays current after cards move in or out. InUnit is
                // set from QuestUnitTypes alone.
                current.CardUnitInfo.QuestUnitTypes.Remove(unit.Type);
                if (current.CardUnitInfo.QuestUnitTypes.Count <= 0)
                    current.CardUnitInfo.InUnit = false;
                if (UnitUtil.UnitContains(unit, current.CardId))
                {
                    current.CardUnitInfo.QuestUnitTypes.Add(unit.Type);
                    current.CardUnitInfo.QuestUnitTypes.Sort();
                    current.CardUnitInfo.InUnit = true;
                }
            }
        }
    }

    public static void UpdateCardUnitInfoForDrefes(List<UserCard> userCards, Unit unit)
    {
        using (List<UserCard>.Enumerator enumerator = userCards.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UserCard current = enumerator.Current;
                // Same per-card update as the quest version, applied to DrefesUnitTypes.
                current.CardUnitInfo.DrefesUnitTypes.Remove(unit.Type);
                if (current.CardUnitInfo.DrefesUnitTypes.Count <= 0)
                    current.CardUnitInfo.InUnit = false;
                if (UnitUtil.UnitContains(unit, current.CardId))
                {
                    current.CardUnitInfo.DrefesUnitTypes.Add(unit.Type);
                    current.CardUnitInfo.DrefesUnitTypes.Sort();
                    current.CardUnitInfo.InUnit = true;
                }
            }
        }
    }

    public static void UpdateCardUnitInfoForLive(List<UserCard> userCards, List<Unit> units)
    {
        using (List<UserCard>.Enumerator enumerator1 = userCards.GetEnumerator())
        {
            while (enumerator1.MoveNext())
            {
                UserCard current1 = enumerator1.Current;
                // Each card's live membership is rebuilt from scratch rather than patched, so
                // stale entries from earlier calls cannot survive.
                current1.CardUnitInfo.InUnit = false;
                current1.CardUnitInfo.LiveUnitTypes = new Dictionary<IdolType, List<Unit.UnitType>>();
                List<KeyValuePair<IdolType, List<Unit.UnitType>>> keyValuePairList = new List<KeyValuePair<IdolType, List<Unit.UnitType>>>();
                using (List<Unit>.Enumerator enumerator2 = units.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        Unit current2 = enumerator2.Current;
                        if (UnitUtil.UnitContains(current2, current1.CardId))
                        {
                            // Unit types are grouped per idol type in the order units are met. For
                            // example, units (Vocal, 1), (Dance, 1) and (Vocal, 2) that hold the
                            // card give Vocal: [1, 2] and Dance: [1], before sorting by idol type.
                            int pairIndex = keyValuePairList.FindIndex(pair => pair.Key == current2.IdolType);
                            if (pairIndex >= 0)
                                keyValuePairList[pairIndex].Value.Add(current2.Type);
                            else
                                keyValuePairList.Add(new KeyValuePair<IdolType, List<Unit.UnitType>>(current2.IdolType, new List<Unit.UnitType>() { current2.Type }));
                            current1.CardUnitInfo.InUnit = true;
                        }
                    }
                }
                keyValuePairList.Sort(CompareKeyValuePair);
                using (List<KeyValuePair<IdolType, List<Unit.UnitType>>>.Enumerator enumerator2 = keyValuePairList.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        KeyValuePair<IdolType, List<Unit.UnitType>> current2 = enumerator2.Current;
                        current1.CardUnitInfo.LiveUnitTypes.Add(current2.Key, current2.Value);
                    }
                }
            }
        }
    }

    private static int CompareKeyValuePair(KeyValuePair<IdolType, List<Unit.UnitType>> x, KeyValuePair<IdolType, List<Unit.UnitType>> y)
    {
        // Orders pairs by the underlying IdolType value, ascending.
        return (int)x.Key - (int)y.Key;
    }
}
