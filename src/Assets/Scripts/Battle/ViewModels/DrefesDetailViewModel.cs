/*
 * Shows a unit's five card icons and its dance, vocal, performance and total points.
 * SetUnitAndAssetDictionary stores both inputs and binds at once. Reload rebinds from the stored
 * Unit and AssetDictionary, for instance after the unit's cards changed or after the properties
 * were set directly.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;


public class DrefesDetailViewModel : EntityViewModel
{
  // -------------------------------------------- Variables

  #region Embedded class

  #endregion

  #region Serialize variables

  [SerializeField]
  private UILabel TotalPoint;

  [SerializeField]
  private UILabel Da;

  [SerializeField]
  private UILabel Vo;

  [SerializeField]
  private UILabel Pf;

  [SerializeField]
  private UITexture Card1Texture;

  [SerializeField]
  private UITexture Card2Texture;

  [SerializeField]
  private UITexture Card3Texture;

  [SerializeField]
  private UITexture Card4Texture;

  [SerializeField]
  private UITexture Card5Texture;

  #endregion

  #region Property variables

  public Unit Unit { get; set; }

  public Dictionary<string, Asset> AssetDictionary { get; set; }

  #endregion

  #region Public variables

  #endregion

  #region Private variables

  #endregion

  // -------------------------------------------- Unity lifecycle

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void SetUnitAndAssetDictionary(Unit unit, Dictionary<string, Asset> assetDictionary)
  {
    this.Unit = unit;
    this.AssetDictionary = assetDictionary;
    this.BindDataToView();
  }

  public void Reload()
  {
    this.BindDataToView();
  }

  protected override void BindDataToView()
  {
    // Expects at least five user cards, with each card's IconAssetCode present as a key in
    // AssetDictionary. Fewer cards throw ArgumentOutOfRangeException and a missing key throws
    // KeyNotFoundException, leaving the later fields unbound.
    List<UserCard> userCards = Unit.UserCards;
    // The as cast gives null when MainAsset is not a Texture2D, and that null is what SetTexture
    // receives.
    Card1Texture.SetTexture(this.AssetDictionary[userCards[0].IconAssetCode].MainAsset as Texture2D);
    Card2Texture.SetTexture(this.AssetDictionary[userCards[1].IconAssetCode].MainAsset as Texture2D);
    Card3Texture.SetTexture(this.AssetDictionary[userCards[2].IconAssetCode].MainAsset as Texture2D);
    Card4Texture.SetTexture(this.AssetDictionary[userCards[3].IconAssetCode].MainAsset as Texture2D);
    Card5Texture.SetTexture(this.AssetDictionary[userCards[4].IconAssetCode].MainAsset as Texture2D);

    // The total comes from UnitPoint, not from adding up the three values shown here.
    Da.SetText(TextUtil.NumberFormat(Unit.IdolTypePoint(IdolType.Dance)));
    Vo.SetText(TextUtil.NumberFormat(Unit.IdolTypePoint(IdolType.Vocal)));
    Pf.SetText(TextUtil.NumberFormat(Unit.IdolTypePoint(IdolType.Perf)));
    TotalPoint.SetText(TextUtil.NumberFormat(Unit.UnitPoint()));
  }


  #endregion

  #region Protected / private methods

  #endregion

  // -------------------------------------------- Callbacks

}
