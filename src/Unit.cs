/*
 * Models a unit: cards in slots with slot 0 as leader, an idol type, skills and per-card parameter
 * values. Each slot's card id is held twice, in Card1Id to Card5Id and in the UserCards list.
 * AfterInitialize reads the ids and then fills five slots with the loaded cards that match them,
 * while the second constructor and SetUserCard write the ids from cards. UnitPoint, IdolTypePoint
 * and CardIds read only UserCards, and HappeningSkillsCount hands this unit to each skill's
 * IsHappened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ユニットのエンティティ
/// </summary>
public class Unit : UnitBase
{
  /// <summary>
  /// ユニット種類
  /// </summary>
  public enum UnitType
  {
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4
  }

  /// <summary>
  /// 公式ユニット種類
  /// </summary>
  public enum OfficialType
  {
    Trickstar = 1,
    Fine = 2,
    Undead = 3,
    Knights = 4,
    Ryuseitai = 5,
    Rabbits = 6,
    Twink = 7,
    Akatsuki = 8,
    Valkyrie = 9
  }

  /// <summary>
  /// Fixed per-name counts; nothing in this class reads them.
  /// </summary>
  public class CountPerType
  {
    public static readonly int Quest = 4;
    public static readonly int Drefes = 3;
    public static readonly int Live = 3;
  }

  private class ValueKey
  {
    public static readonly string UserId = "user_id";
    public static readonly string TypeId = "type_id";
    public static readonly string Card1Id = "card1_id";
    public static readonly string Card2Id = "card2_id";
    public static readonly string Card3Id = "card3_id";
    public static readonly string Card4Id = "card4_id";
    public static readonly string Card5Id = "card5_id";
    public static readonly string UserCards = "user_cards";
    public static readonly string IdolTypeId = "idol_type_id";
    public static readonly string AppealSum = "appeal_sum";
    public static readonly string Skills = "skills";
    public static readonly string CardIdParamsMap = "card_id_params_map";
  }

  /// <summary>
  /// Asset-code map keys for the texture getters below; UnitForList reuses UnitLogo and
  /// UnitLogoDetail.
  /// </summary>
  public class AssetCodeKey
  {
    public static readonly string UnitFull = "full";
    public static readonly string UnitFullDetail = "full_detail";
    public static readonly string UnitLogo = "logo";
    public static readonly string UnitLogoDetail = "logo_detail";
    public static readonly string StoryIcon = "story_icon";
  }

  /// <summary>
  /// Fills UserCards with CardsCount nulls so SetUserCard can write any of those slots by index.
  /// The card ids keep their default of 0, and Skills starts empty.
  /// </summary>
  public Unit()
  {
    UserCards = new List<UserCard>();
    for (int i = 0; i < UnitConstants.CardsCount; ++i)
    {
      UserCards.Add(null);
    }

    Skills = new List<UnitSkill>();
  }

  /// <summary>
  /// Keeps the caller's list itself rather than a copy, and writes each slot's card id into Card1Id
  /// to Card5Id, using 0 for an empty slot. For example, [card 10, null, card 7] gives 10, 0, 7 and
  /// leaves Card4Id and Card5Id at 0; slots past index 4 set no id.
  /// </summary>
  public Unit(string userId, UnitType type, List<UserCard> userCards, IdolType idolType)
  {
    UserId = userId;
    Type = type;
    UserCards = userCards;
    IdolType = idolType;

    Skills = new List<UnitSkill>();

    for (int i = 0; i < UserCards.Count; ++i)
    {
      switch (i)
      {
        case 0:
          Card1Id = UserCards[i] != null ? UserCards[i].CardId : 0;
          break;
        case 1:
          Card2Id = UserCards[i] != null ? UserCards[i].CardId : 0;
          break;
        case 2:
          Card3Id = UserCards[i] != null ? UserCards[i].CardId : 0;
          break;
        case 3:
          Card4Id = UserCards[i] != null ? UserCards[i].CardId : 0;
          break;
        case 4:
          Card5Id = UserCards[i] != null ? UserCards[i].CardId : 0;
          break;
      }
    }
  }

  public string UserId { get; set; }
  public UnitType Type { get; set; }
  public int Card1Id { get; set; }
  public int Card2Id { get; set; }
  public int Card3Id { get; set; }
  public int Card4Id { get; set; }
  public int Card5Id { get; set; }
  public List<UserCard> UserCards { get; set; }
  public IdolType IdolType { get; set; }
  public Dictionary<int, Dictionary<IdolType, int>> CardIdParamsMap { get; set; }
  public int AppealSum { get; private set; }
  public List<UnitSkill> Skills { get; set; }

  /// <summary>
  /// キャラクターアイコンのテクスチャのアセットコード
  /// </summary>
  public string UnitFullTextureAssetCode
  {
    get
    {
      // Each texture getter returns null instead of reading the map when AssetCodeMap is null.
      if (AssetCodeMap == null)
      {
        return null;
      }

      return AssetCodeMap.AssetCode(AssetCodeKey.UnitFull);
    }
  }

  /// <summary>
  /// キャラクターの詳細画像のテクスチャアセットコード
  /// </summary>
  public string UnitFullDetailTextureAssetCode
  {
    get
    {
      if (AssetCodeMap == null)
      {
        return null;
      }

      return AssetCodeMap.AssetCode(AssetCodeKey.UnitFullDetail);
    }
  }

  /// <summary>
  /// キャラクターの上半身画像のテクスチャアセットコード
  /// </summary>
  public string UnitLogoTextureAssetCode
  {
    get
    {
      if (AssetCodeMap == null)
      {
        return null;
      }

      return AssetCodeMap.AssetCode(AssetCodeKey.UnitLogo);
    }
  }

  /// <summary>
  /// キャラクターの詳細画像のテクスチャアセットコード
  /// </summary>
  public string UnitLogoDetailTextureAssetCode
  {
    get
    {
      if (AssetCodeMap == null)
      {
        return null;
      }

      return AssetCodeMap.AssetCode(AssetCodeKey.UnitLogoDetail);
    }
  }

  /// <summary>
  /// ストーリーアイコンテクスチャのアセットコード
  /// </summary>
  public string StoryIconTextureAssetCode
  {
    get
    {
      if (AssetCodeMap == null)
      {
        return null;
      }

      return AssetCodeMap.AssetCode(AssetCodeKey.StoryIcon);
    }
  }

  /// <summary>
  /// リーダーのユーザーカード
  /// </summary>
  public UserCard LeaderUserCard
  {
    get
    {
      // Slot 0 is the leader. A null or empty list gives null, and so does an empty leader slot.
      if (UserCards != null && UserCards.Count > 0)
      {
        return UserCards[0];
      }

      return null;
    }
  }

  /// <summary>
  /// サーバーから取得した情報の後処理
  /// </summary>
  /// <param name="dictionary">ユニットエンティティ化前情報</param>
  protected override void AfterInitialize(IDictionary dictionary)
  {
    UserId = dictionary.Value<string>(ValueKey.UserId);
    // The type id is cast without a range check, so an id outside UnitType still yields a value.
    Type = (UnitType)dictionary.Value<int>(ValueKey.TypeId);
    Card1Id = dictionary.Value<int>(ValueKey.Card1Id);
    Card2Id = dictionary.Value<int>(ValueKey.Card2Id);
    Card3Id = dictionary.Value<int>(ValueKey.Card3Id);
    Card4Id = dictionary.Value<int>(ValueKey.Card4Id);
    Card5Id = dictionary.Value<int>(ValueKey.Card5Id);
    IdolType = (IdolType)dictionary.Value<int>(ValueKey.IdolTypeId);

    SetCardIdParamsMap(dictionary);
    
    AppealSum = dictionary.Value<int>(ValueKey.AppealSum);

    Skills = dictionary.ConvertToEntityList<UnitSkill>(ValueKey.Skills);

    // Rebuilds UserCards as exactly five slots in Card1Id to Card5Id order, so the order of the
    // loaded list does not matter. Each slot takes the first loaded card whose CardId equals that
    // slot's id, or null if none does. For example, ids 10, 0, 7, 0, 0 with loaded cards [7, 10]
    // give [card 10, null, card 7, null, null]; two slots with the same id share one card object.
    List<UserCard> temp = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
    UserCards = new List<UserCard>();
    UserCards.Add(temp.Find(uc => uc != null && uc.CardId == Card1Id));
    UserCards.Add(temp.Find(uc => uc != null && uc.CardId == Card2Id));
    UserCards.Add(temp.Find(uc => uc != null && uc.CardId == Card3Id));
    UserCards.Add(temp.Find(uc => uc != null && uc.CardId == Card4Id));
    UserCards.Add(temp.Find(uc => uc != null && uc.CardId == Card5Id));

  }

  /// <summary>
  /// カードIDパラメーターマップをUnitEntityに設定する
  /// </summary>
  /// <param name="dictionary">ユニットエンティティ化前情報</param>
  private void SetCardIdParamsMap(IDictionary dictionary)
  {
    // Converts card id strings mapped to (idol-type id strings mapped to values) into int card ids
    // mapped to IdolType-keyed values. For example, {"12": {"1": 300}} becomes 12 → {(IdolType)1:
    // 300}. When the map is absent, CardIdParamsMap is left unchanged; a non-numeric key throws
    // from Int32.Parse, and a duplicate parsed key throws from Add.
    Dictionary<string, IDictionary> paramDic = dictionary.Dictionary<IDictionary>(ValueKey.CardIdParamsMap);

    if (paramDic != null)
    {
      CardIdParamsMap = new Dictionary<int, Dictionary<IdolType, int>>();

      foreach (KeyValuePair<string, IDictionary> kvp in paramDic)
      {
        Dictionary<IdolType, int> tmp = new Dictionary<IdolType, int>();
        foreach (KeyValuePair<string, int> kvp2 in kvp.Value.ToDictionary <int> ())
        {
          tmp.Add((IdolType)Int32.Parse(kvp2.Key), kvp2.Value);
        }

        CardIdParamsMap.Add(Int32.Parse(kvp.Key), tmp);
      }
    }
  }

  /// <summary>
  /// 指定位置にカードを設定
  /// ユニットの更新は行わない（呼び出す側で次のアクションを考慮する）
  /// ただし、カードとカード番号の関係は保証する
  /// </summary>
  /// <param name="userCard">カードのユーザー情報</param>
  /// <param name="index">位置</param>
  public void SetUserCard(UserCard userCard, int index)
  {
    // The list write comes first, so an index outside the list throws before any id changes. An
    // index past 4 that is still inside a longer list changes only the list.
    UserCards[index] = userCard;

    // A null card clears the slot's id to 0.
    int cardId = 0;    // クリア
    if(userCard != null)
    {
      cardId = userCard.CardId;
    }

    switch (index)
    {
      case 0:
        Card1Id = cardId;
        break;
      case 1:
        Card2Id = cardId;
        break;
      case 2:
        Card3Id = cardId;
        break;
      case 3:
        Card4Id = cardId;
        break;
      case 4:
        Card5Id = cardId;
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// ユニット総合値を取得
  /// </summary>
  /// <returns>ユニット総合値</returns>
  public int UnitPoint()
  {
    // Adds the three idol-type totals. One card with Dance 100, Vocal 80 and Perf 60 gives 240.
    return IdolTypePoint(IdolType.Dance) +
      IdolTypePoint(IdolType.Vocal) +
      IdolTypePoint(IdolType.Perf);
  }

  /// <summary>
  /// ユニット個性値を取得
  /// </summary>
  /// <returns>ユニット個性値</returns>
  public int IdolTypePoint()
  {
    // Uses the unit's own IdolType. A type other than Dance, Vocal or Perf matches no case below
    // and returns 0.
    return IdolTypePoint(IdolType);
  }

  /// <summary>
  /// ユニット個性値を取得
  /// </summary>
  /// <returns>ユニット個性値</returns>
  /// <param name="idolType">個性</param>
  public int IdolTypePoint(IdolType idolType)
  {
    int total = 0;

    foreach (UserCard uc in UserCards)
    {
      if (uc != null)
      {
        switch (idolType)
        {
          case IdolType.Dance:
            total += uc.Dance;
            break;
          case IdolType.Vocal:
            total += uc.Vocal;
            break;
          case IdolType.Perf:
            total += uc.Perf;
            break;
        }
      }
    }

    return total;
  }

  /// <summary>
  /// 編成されているカードIDリストを取得
  /// </summary>
  /// <returns>編成されているカードIDリスト</returns>
  public List<int> CardIds()
  {
    List<int> list = new List<int>();

    // Keeps one entry per slot, with 0 for an empty one, so positions match slot indices: [card
    // 10, null] gives [10, 0].
    foreach (UserCard uc in UserCards)
    {
      if(uc == null)
      {
        list.Add(0);
      }
      else
      {
        list.Add(uc.CardId);
      }
    }

    return list;
  }

  /// <summary>
  /// ユニット編成で発動しているスキルの数を返す
  /// </summary>
  /// <returns></returns>
  public int HappeningSkillsCount()
  {
    int count = 0;
    // Each skill judges this unit through IsHappened, which reads the leader card's character id,
    // so counting needs a card in slot 0 and a non-null Skills list.
    foreach (UnitSkill skill in Skills)
    {
      if (skill.IsHappened(this))
      {
        ++count;
      }
    }

    return count;
  }
}
