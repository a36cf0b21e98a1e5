/*
 * Initializes the card icons of one unit, marking slot 0 as the center card, or blanks every icon
 * when unit is null; Enable and Disable pass through to every icon.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiveDetailUnitView : MonoBehaviour
{
  [SerializeField]
  List<UnitCardIcon> unitCardIcons;

  public void Initialize(Unit unit, Dictionary<string, Asset> assetDictionary)
  {
    for (var i = 0; i < UnitConstants.CardsCount; i++)
    {
      if (unit == null)
      {
        unitCardIcons[i].Initialize(null, false, assetDictionary);
      }
      else
      {
        var isCenter = i == 0 ? true : false;
        unitCardIcons[i].Initialize(unit.UserCards[i], isCenter, assetDictionary);
      }
    }
  }

  public void Enable()
  {
    foreach (var unitCardIcon in unitCardIcons)
    {
      unitCardIcon.Enable();
    }
  }

  public void Disable()
  {
    foreach (var unitCardIcon in unitCardIcons)
    {
      unitCardIcon.Disable();
    }
  }
}
