/*
 * Fills one scroll item with a unit's card icons, point total, numbered name and leader mark. It
 * keeps the unit so the edit action can hand it back to the owner's callback. Initialize must run
 * before UnitType or OnClickEdit, because both read the stored unit and callback.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestUnitScrollViewItem : MonoBehaviour
{
  [SerializeField]
  private List<UITexture> cardTextures;

  [SerializeField]
  private List<UISprite> blankPanels;

  [SerializeField]
  private UILabel unitNameLabel;

  [SerializeField]
  private UILabel totalPoint;

  [SerializeField]
  private GameObject leaderMark;

  [SerializeField]
  private UIButton unitEditButton;

  /// <summary>
  /// Set by Initialize and read by UnitType and OnClickEdit.
  /// </summary>
  private Unit unit;
  public UIButton UnitEditButton { get {return unitEditButton; } }

  private Action<Unit> onClick;

  public void Initialize(Unit unit, Dictionary<string, Asset> assetDictionary, Action<Unit> onClick, int excludedCharacterId)
  {
    this.unit = unit;

    if (this.totalPoint != null)
    {
      int idolTypePoint = unit.UnitPoint();
      // A point total of zero shows as "---" rather than 0.
      if (idolTypePoint == 0)
      {
        this.totalPoint.TrySetText("---");
      }
      else
      {
        this.totalPoint.TrySetText(TextUtil.NumberFormat(idolTypePoint));
      }
    }

    int i = 0;
    // cardTextures and blankPanels are matched by position, so blankPanels needs an entry for each
    // slot the unit has a card for.
    foreach (UITexture cardTexture in this.cardTextures)
    {
      UserCard userCard = null;
      // Slots at or past the unit's card count keep whatever state they already had.
      if (i < unit.UserCards.Count)
      {
        userCard = unit.UserCards[i];
        if (userCard != null)
        {
          cardTexture.SetTextureFromAsset(assetDictionary, userCard.IconAssetCode);

          // A card whose character matches excludedCharacterId is drawn at half brightness but
          // still shown.
          if (userCard.CharacterId == excludedCharacterId)
          {
            cardTexture.color = new Color(0.5f, 0.5f, 0.5f);
          }

          cardTexture.gameObject.TrySetActive(true);
          this.blankPanels[i].TrySetActive(false);

        }
        else
        {
          cardTexture.gameObject.TrySetActive(false);
          this.blankPanels[i].TrySetActive(true);
        }
      }

      i++;
    }
    // The label format receives the unit type as its number.
    this.unitNameLabel.TrySetText(string.Format(AppLocalization.Dictionary.UnitLabel, (int)unit.Type));
    this.leaderMark.TrySetActive(unit.LeaderUserCard != null);

    this.onClick = onClick;
  }

  public Unit.UnitType UnitType
  {
    get
    {
      return this.unit.Type;
    }
  }

  public void OnClickEdit()
  {
    // Hands the stored unit to the callback given to Initialize.
    this.onClick(this.unit);
  }
}
