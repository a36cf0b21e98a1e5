/*
 * Fills the detail panel for one idol type: the tag sprite and label, one LiveDetailUnitView per
 * unit slot, standby or ready markers, and bonus multiplier icons. Initialize resets every slot to
 * standby and hides all bonus icons. Enable, Disable and SetBonusIcon then change single slots or
 * the bonus row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LiveDetailUnitPanel : MonoBehaviour
{
  [SerializeField]
  IdolTypeSprite idolType;
  [SerializeField]
  List<LiveDetailUnitView> unitViews;
  [SerializeField]
  UILabel idolTypeLabel;

  [SerializeField]
  List<UISprite> unitAppearSprites;
  [SerializeField]
  List<UISprite> upBonusIcons;

  public void Initialize(IdolType idolType, List<Unit> units, Dictionary<string, Asset> assets)
  {
    switch (idolType)
    {
      case IdolType.Dance:
        this.idolType.ChangeType(IdolTypeSprite.SpriteType.TagTypeDance);
        break;

      case IdolType.Vocal:
        this.idolType.ChangeType(IdolTypeSprite.SpriteType.TagTypeVocal);
        break;

      case IdolType.Perf:
        this.idolType.ChangeType(IdolTypeSprite.SpriteType.TagTypePerformance);
        break;
    }

    if (idolTypeLabel != null)
    {
      // The dance text is the fallback, so an idol type not listed below still shows the dance
      // label.
      var text = AppLocalization.Dictionary.LiveDanceUnit;

      switch (idolType)
      {
        case IdolType.Dance:
          text = AppLocalization.Dictionary.LiveDanceUnit;
          break;

        case IdolType.Vocal:
          text = AppLocalization.Dictionary.LiveVocalUnit;
          break;

        case IdolType.Perf:
          text = AppLocalization.Dictionary.LivePerformanceUnit;
          break;
      }

      idolTypeLabel.text = text;
    }

    // Slots beyond units.Count receive a null unit, so unitViews must hold at least
    // MaxLiveUnitsCountPerIdolType entries even when fewer units exist.
    for (var i = 0; i < UnitConstants.MaxLiveUnitsCountPerIdolType; i++)
    {
      if (i < units.Count)
      {
        unitViews[i].Initialize(units[i], assets);
      }
      else
      {
        unitViews[i].Initialize(null, assets);
      }
    }

    foreach (var unitAppearSprite in unitAppearSprites)
    {
      unitAppearSprite.spriteName = "img_unit_standby";
    }

    foreach (var upBonusIcon in upBonusIcons)
    {
      upBonusIcon.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Marks the first lpTypeId slots: nothing for 1, img_times for 2, and img_times2 for 3 or more;
  /// later slots are hidden. For example, lpTypeId 2 shows img_times on slots 0 and 1, while 0 or
  /// less hides every icon.
  /// </summary>
  public void SetBonusIcon(int lpTypeId)
  {
    for(var i = 0; i < UnitConstants.MaxLiveUnitsCountPerIdolType; i++)
    {
      if (i < lpTypeId)
      {
        if (lpTypeId == 1)
        {
          upBonusIcons[i].gameObject.SetActive(false);
        }
        else if (lpTypeId == 2)
        {
          upBonusIcons[i].spriteName = "img_times";
          upBonusIcons[i].gameObject.SetActive(true);
        }
        else
        {
          upBonusIcons[i].spriteName = "img_times2";
          upBonusIcons[i].gameObject.SetActive(true);
        }
      }
      else
      {
        upBonusIcons[i].gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Switches one slot to the ready sprite and enables its unit view; Disable restores the standby
  /// state.
  /// </summary>
  public void Enable(int unitIndex)
  {
    unitAppearSprites[unitIndex].spriteName = "img_unit_ready";
    unitViews[unitIndex].Enable();
  }

  public void Disable(int unitIndex)
  {
    unitAppearSprites[unitIndex].spriteName = "img_unit_standby";
    unitViews[unitIndex].Disable();
  }
}
