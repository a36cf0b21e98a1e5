/*
 * Unit skill entity. IsHappened decides whether a unit's formation triggers the skill by comparing
 * the skill's required character ids with the characters in the unit's filled slots, and it first
 * requires the leader's character to be among the required ids.
 */
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// ユニットスキル情報
/// </summary>
public class UnitSkill : UnitSkillBase
{
  /// <summary>
  /// スキル種類
  /// </summary>
  public enum SkillType
  {
    DanceUp = 1,
    VocalUp = 2,
    PerfUp = 3
  }

  private class AssetCodeKey
  {
    public static readonly string UnitFull = "full";
  }

  public SkillType Type { get { return (SkillType)TypeId; } }

  /// <summary>
  /// 編成状態でスキルが発動しているか
  /// </summary>
  /// <param name="unit">ユニット</param>
  /// <returns>発動しているか</returns>
  public bool IsHappened(Unit unit)
  {
    // First gate: the leader card's character must be in the skill's list. This reads slot 0, so
    // slot 0 must hold a card.
    if (!CharacterIds.Contains(unit.LeaderUserCard.CharacterId))
    {
      return false;
    }

    // Collects character ids from filled slots only, keeping duplicates.
    List<int> unitCharacterIds = new List<int>();
    foreach(UserCard uc in unit.UserCards)
    {
      if(uc != null)
      {
        unitCharacterIds.Add(uc.CharacterId);
      }
    }


    // スキルの条件数が、編成数より多い場合
    if (CharacterIds.Count > UnitConstants.CardsCount)
    {
      // With more required ids than slots, not all of them can be present, so the hit count must
      // reach CardsCount. For example, with 5 slots a 7-character skill needs a count of 5.
      int count = UnitUtil.IncludedCount(unitCharacterIds, CharacterIds);
      return count >= UnitConstants.CardsCount;
    }
    // スキルの条件数が、編成数以下の場合 
    else
    {
      return UnitUtil.IsIncluded(CharacterIds, unitCharacterIds);
    }
  }

  /// <summary>
  /// キャラクターアイコンのテクスチャのアセットコード
  /// </summary>
  public string UnitFullTextureAssetCode
  {
    get
    {
      if (AssetCodeMap == null)
      {
        return null;
      }

      return AssetCodeMap.AssetCode(AssetCodeKey.UnitFull);
    }
  }
}
