/*
 * Fills one coin purchase cell from a Coin and an asset dictionary. Initialize binds the view
 * model, sets the sale, bonus and description indicators, and picks the icon and the background.
 * It then stores the purchase callback. OnClickPurchase hands the stored coin back to that
 * callback, and OnClickDetail opens a modal description dialog built from the same coin and
 * assets.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CoinGridItem : MonoBehaviour
{
  [SerializeField]
  private CoinViewModel coinViewModel = null;

  [SerializeField]
  private UISprite background = null;

  [SerializeField]
  private UISprite sale = null;

  [SerializeField]
  private UISprite bonusPop = null;

  [SerializeField]
  private UISprite coinIconSprite = null;

  [SerializeField]
  private UITexture coinIconTexture = null;

  [SerializeField]
  private UIButton descriptionButton = null;

  private Dictionary<string, Asset> assetDictionary = null;

  private System.Action<Coin> onClickPurchase = null;

  private Coin coin = null;

  public void Initialize(Coin coin, Dictionary<string, Asset> assetDictionary, System.Action<Coin> onClickPurchase)
  {
    this.coin = coin;
    this.assetDictionary = assetDictionary;

    coinViewModel.BindEntityToView(assetDictionary, coin);

    // All three indicators are hidden first, so each stays off unless a check below switches it
    // on.
    sale.TrySetActive(false);
    bonusPop.TrySetActive(false);
    descriptionButton.TrySetActive(false);

    if (coin.ShowCampaignMark)
    {
      sale.TrySetActive(true);
    }

    // The bonus pop and the description button never show together: a non-empty
    // DescriptionAssetCode shows only the button, and otherwise the pop appears when
    // BonusItemCount is above zero.
    if (string.IsNullOrEmpty(coin.DescriptionAssetCode))
    {
      if (coin.BonusItemCount > 0)
      {
        bonusPop.TrySetActive(true);
      }
    }
    else
    {
      descriptionButton.TrySetActive(true);
    }

    if (string.IsNullOrEmpty(coin.IconAsetCode))
    {
      coinIconSprite.TrySetActive(true);
      coinIconTexture.TrySetActive(false);
      background.spriteName = "9s_btn_basiclist_blue";
    }
    else
    {
      coinIconSprite.TrySetActive(false);
      coinIconTexture.TrySetTexture(assetDictionary, coin.IconAsetCode);
      coinIconTexture.MakePixelPerfect();
      coinIconTexture.TrySetActive(true);
      background.spriteName = "9s_btn_basiclist_yellow";
    }

    this.onClickPurchase = onClickPurchase;
  }

  public void OnClickPurchase()
  {
    if (onClickPurchase != null)
    {
      onClickPurchase(coin);
    }
  }

  public void OnClickDetail()
  {
    var detailDialog = this.ParentController().PresentModalView<DescriptionDialogView>(DescriptionDialogView.Prefab, LayerDefine.LayerDepth.AlertDialogLayer, true, true);
    detailDialog.Initialize(coin.DescriptionTitle, coin.DescriptionAssetCode, assetDictionary);
  }
}
