/*
 * Extension methods for NGUI labels, sprites, textures, buttons and rects; most return quietly on
 * a null receiver. The texture helpers look up an Asset by code in an asset dictionary. The lazy
 * pair loads a texture on demand and later clears it and releases the asset's objects, so both
 * calls should get the same dictionary and code.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI の部品への拡張メソッド
/// </summary>
public static class NGUIExtensions
{
    /// <summary>
    /// ラベルに値を文字列にして設定する (null は空文字)
    /// </summary>
    public static void SetText(this UILabel label, object value)
    {
        if (label == null)
        {
            return;
        }
        // A null value becomes an empty string; anything else uses its ToString.
        label.text = (value == null) ? string.Empty : value.ToString();
    }

    /// <summary>
    /// コンポーネントの GameObject の表示を切り替える
    /// </summary>
    public static void SetActive(this Component component, bool active)
    {
        if (component == null)
        {
            return;
        }
        component.gameObject.SetActive(active);
    }

    public static void SetTexture(this UITexture uiTexture, Texture texture)
    {
        if (uiTexture == null)
        {
            return;
        }
        uiTexture.mainTexture = texture;
    }

    /// <summary>
    /// 読み込み済みのアセットのテクスチャを設定する (アセットが無ければ外す)
    /// </summary>
    public static void SetTextureFromAsset(this UITexture uiTexture, Dictionary<string, Asset> assetDictionary, string assetCode)
    {
        Texture2D texture;
        // The result of TryGetMainAsset is ignored, and whatever texture comes out is assigned.
        Asset.TryGetMainAsset<Texture2D>(FindAsset(assetDictionary, assetCode), out texture);
        SetTexture(uiTexture, texture);
    }

    /// <summary>
    /// アセットを必要なときに読み込んでテクスチャを設定する
    /// </summary>
    public static void SetTextureFromLazyAsset(this UITexture uiTexture, Dictionary<string, Asset> assetDictionary, string assetCode)
    {
        var asset = FindAsset(assetDictionary, assetCode);
        // Without a texture widget or a matching asset, nothing is loaded and the current texture
        // stays.
        if (uiTexture == null || asset == null)
        {
            return;
        }
        asset.LazyGetMainAsset<Texture2D>(_texture =>
        {
            // The callback may run after the widget was destroyed; Unity's overloaded null check
            // skips the assignment in that case.
            if (uiTexture != null)
            {
                uiTexture.mainTexture = _texture;
            }
        });
    }

    /// <summary>
    /// SetTextureFromLazyAsset で設定したテクスチャを外し、アセットをメモリから解放する
    /// </summary>
    public static void UnsetTextureFromLazyAsset(this UITexture uiTexture, Dictionary<string, Asset> assetDictionary, string assetCode)
    {
        // The texture is detached before the asset is released, so the widget no longer refers to
        // the released objects.
        SetTexture(uiTexture, null);
        var asset = FindAsset(assetDictionary, assetCode);
        if (asset != null)
        {
            asset.ReleaseObjects();
        }
    }

    /// <summary>
    /// ゲージ (Filled のスプライト) の割合を 0〜1 で設定する
    /// </summary>
    public static void SetGaugeValue(this UISprite sprite, UIBasicSprite.FillDirection fillDirection, float value)
    {
        if (sprite == null)
        {
            return;
        }
        sprite.fillDirection = fillDirection;
        // Values outside 0..1 are clamped; for example, 1.3 gives a full gauge and -0.2 an empty
        // one.
        sprite.fillAmount = Mathf.Clamp01(value);
    }

    public static void SetSprite(this UISprite sprite, string spriteName)
    {
        if (sprite == null)
        {
            return;
        }
        sprite.spriteName = spriteName;
    }

    /// <summary>
    /// ボタンのタッチを受け付けるかどうか
    /// </summary>
    public static void SetTouchAvailable(this UIButton button, bool available)
    {
        if (button == null)
        {
            return;
        }
        button.isEnabled = available;
    }

    /// <summary>
    /// ウィジェット・パネルの幅
    /// </summary>
    public static float GetWidth(this UIRect rect)
    {
        // Widgets and panels report their own width. The casts run before the null check, because
        // a null rect fails both casts anyway.
        var widget = rect as UIWidget;
        if (widget != null)
        {
            return widget.width;
        }
        var panel = rect as UIPanel;
        if (panel != null)
        {
            return panel.width;
        }
        if (rect == null)
        {
            return 0f;
        }
        // For other rects, corners 0 and 2 are opposite corners. Both are converted into the
        // rect's local space, so their x difference is the width in local units.
        var corners = rect.worldCorners;
        var left = rect.transform.InverseTransformPoint(corners[0]);
        var right = rect.transform.InverseTransformPoint(corners[2]);
        return right.x - left.x;
    }

    private static Asset FindAsset(Dictionary<string, Asset> assetDictionary, string assetCode)
    {
        Asset asset;
        // A null dictionary, an empty code and a missing key all return null, which callers treat
        // as no asset.
        if (assetDictionary == null || string.IsNullOrEmpty(assetCode) || !assetDictionary.TryGetValue(assetCode, out asset))
        {
            return null;
        }
        return asset;
    }
}
