/*
 * Sets up one gacha execute button, either the single-draw (Min) or multi-draw (Max) variant, from
 * a Gacha. Initialize decides whether the button is visible, fills the title, count, price and
 * message labels and an optional pop texture, and stores a click callback. The draw count is
 * recomputed by ExecuteCount on every use, so Initialize must run before OnClickSubmit, which
 * passes that count to the stored callback. Min and Max buttons for the same gacha split the cases
 * between them: a gacha whose maximum count is 1 hides the Max button.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ガチャ回数実行ボタンクリック
/// </summary>
public class GachaExecuteButton : MonoBehaviour
{
    /// <summary>
    /// The Min button needs exactly this draw count, and the Max button must have a different one;
    /// see IsAvailable.
    /// </summary>
    private static readonly int MinExecuteCount = 1;

    [SerializeField]
    private ExecuteCountType executeCountType;

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel executingCount;

    [SerializeField]
    private UILabel consumeItemCount;

    [SerializeField]
    private UILabel messageLabel;

    [SerializeField]
    private UITexture popTexture;

    [SerializeField]
    private UISprite buttonSprite;

    private Gacha gacha;

    /// <summary>
    /// Receives the draw count on click. It stays null until Initialize runs, and clicks do nothing
    /// until then.
    /// </summary>
    private Action<int> gachaExecutingAction;

    public enum ExecuteCountType
    {
        Min,
        Max
    }

    public void Initialize(Gacha gacha, Action<int> gachaExecutingAction, Dictionary<string, Asset> assetDictionary)
    {
        this.gacha = gacha;
        this.gachaExecutingAction = gachaExecutingAction;
        // For example, a Max button on a gacha with MaxExcecuteCount 10 gets 10 here. That count
        // is then the key for the price map and the pop texture lookup below.
        var executeCount = ExecuteCount();
        if (this.IsAvailable(executeCount))
        {
            this.TrySetActive(true);
        }
        else
        {
            this.TrySetActive(false);
            // Hidden buttons skip all label setup, so their labels keep whatever the prefab held.
            return;
        }
        switch (this.executeCountType)
        {
            case ExecuteCountType.Min:
                UIUtil.TrySetText(title, AppLocalization.Dictionary.GachaExecuting);
                UIUtil.TrySetText(executingCount, AppLocalization.Dictionary.GachaOneTime);
                break;
            case ExecuteCountType.Max:
                UIUtil.TrySetText(title, string.Format(AppLocalization.Dictionary.GachaMultiExecuting, gacha.MaxExcecuteCount));
                UIUtil.TrySetText(executingCount, string.Format(AppLocalization.Dictionary.GachaExecutingCount, executeCount));
                break;
            default:
                break;
        }
        // The price comes from the entry for this exact count, so the map must hold a key for it.
        // A price of 0 is shown as a free draw in both branches below.
        var itemCountInt = gacha.ExecuteCountPriceMap[executeCount].Price;
        string itemCount = TextUtil.NumberFormat(itemCountInt);
        if (gacha.Paid)
        {
            if (itemCountInt != 0)
            {
                // When a usable specified ticket exists for this count, the button switches to the
                // ticket sprite. It then shows a fixed cost of one instead of the coin price.
                if (gacha.UsableSpecifiedGachaTicket(executeCount) != null)
                {
                    // 天井チケット利用の場合
                    if (buttonSprite != null)
                    {
                        buttonSprite.spriteName = Gacha.SpriteName.ExecuteSpecifiedGachaTicketButtonSpriteName;
                    }
                    UIUtil.TrySetText(consumeItemCount, string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, "1"));
                }
                else
                {
                    UIUtil.TrySetText(consumeItemCount, string.Format(AppLocalization.Dictionary.GachaCoinUnit, itemCount));
                }
            }
            else
            {
                UIUtil.TrySetText(consumeItemCount, AppLocalization.Dictionary.GachaFreeExecuting);
            }
        }
        else
        {
            // For a gacha that is not paid, the formatted number is shown without the coin unit
            // text.
            if (itemCountInt != 0)
            {
                UIUtil.TrySetText(consumeItemCount, itemCount);
            }
            else
            {
                UIUtil.TrySetText(consumeItemCount, AppLocalization.Dictionary.GachaFreeExecuting);
            }
        }

        UIUtil.TrySetText(messageLabel, gacha.ExecuteCountPriceMap[executeCount].Message);

        // A null asset code, a missing asset or an empty main asset leaves the pop texture
        // untouched.
        var popTextureAssetCode = gacha.PopTextureAssetCode(executeCount);
        if (popTextureAssetCode != null)
        {
            var popTextureAsset = assetDictionary.Asset(popTextureAssetCode);
            if (popTextureAsset != null && popTextureAsset.MainAsset != null)
            {
                Texture2D texture = popTextureAsset.MainAsset as Texture2D;
                UIUtil.TrySetTexture(popTexture, texture);
                popTexture.SetDimensions(texture.width, texture.height);
            }
        }
    }

    /// <summary>
    /// Min is available only when the count is exactly 1, and Max only when it is not 1. So a Max
    /// button whose count equals the single draw is hidden, and any count other than 1 hides the
    /// Min button.
    /// </summary>
    private bool IsAvailable(int executeCount)
    {
        bool isAvailable = false;
        switch (this.executeCountType)
        {
            case ExecuteCountType.Min:
            {
                if (executeCount == MinExecuteCount)
                {
                    isAvailable = true;
                }
                break;
            }
            case ExecuteCountType.Max:
            {
                // 最小一回と同じものなら表示しない
                if (executeCount != MinExecuteCount)
                {
                    isAvailable = true;
                }
                break;
            }
            default:
                break;
        }
        return isAvailable;
    }

    /// <summary>
    /// Any type outside Min and Max falls back to the gacha's minimum count.
    /// </summary>
    private int ExecuteCount()
    {
        var executeCount = gacha.MinExcecuteCount;
        switch (this.executeCountType)
        {
            case ExecuteCountType.Min:
            {
                executeCount = gacha.MinExcecuteCount;
                break;
            }
            case ExecuteCountType.Max:
            {
                executeCount = gacha.MaxExcecuteCount;
                break;
            }
            default:
                break;
        }
        return executeCount;
    }

    /// <summary>
    /// The count is read from the gacha again at click time rather than cached from Initialize.
    /// </summary>
    public void OnClickSubmit()
    {
        if (this.gachaExecutingAction != null)
        {
            this.gachaExecutingAction(ExecuteCount());
        }
    }
}
