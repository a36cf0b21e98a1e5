/*
 * Shows a background entity's icon, full image and time-of-day markers. A nullable time type
 * chooses between per-time-type asset codes and the entity's default ones; it is set only through
 * the three-argument BindEntityToView. AfterBindEntityToView sets the textures and sprites.
 * LoadLazyAssets and UnloadLazyAssets load and release the same two textures using the same choice
 * of asset code.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景を表示するViewModel
/// </summary>
/// <remarks>
/// Viewクラスから利用する
/// </remarks>
public class BackgroundViewModel : BackgroundViewModelBase
{
    [SerializeField]
    private UITexture Icon = null;                  // アイコン

    [SerializeField]
    private UITexture Full = null;                  // 挿し絵

    [SerializeField]
    private UISprite TimeType;                      // 時間帯

    [SerializeField]
    private List<UISprite> TimeTypes;               // 時間帯 (編成画面での一覧表示用)

    /// <summary>
    /// Null selects the entity's default asset codes in every method below.
    /// </summary>
    private Background.TimeType? timeType;          // 時間帯を専用に利用する背景があるので、時間帯はBindEntityToView拡張時の引数とする

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Background entity, Background.TimeType timeType)
    {
        // Stored before the base call so that AfterBindEntityToView, which reads it, picks the
        // per-time-type assets.
        this.timeType = timeType;
        base.BindEntityToView(assetDictionary, entity);
        // Runs after the base binding, so any name it set on this label is replaced by the
        // time-type-qualified one.
        GameKit.UIUtil.TrySetText(this.Name, entity.NameWithTermType(timeType));
    }

    protected override void AfterBindEntityToView()
    {
        if (this.timeType != null)
        {
            GameKit.UIUtil.TrySetTexture(this.Icon, this.assetDictionary, this.entity.TimeTypeIconAssetCode(this.timeType.Value));
            GameKit.UIUtil.TrySetTexture(this.Full, this.assetDictionary, this.entity.TimeTypeTextureAssetCode(this.timeType.Value));

            // The single marker sprite is optional and is shown only when a time type was given.
            if (this.TimeType != null)
            {
                this.TimeType.spriteName = Background.TimeTypeSpriteName(this.timeType.Value);
                GameKit.UIUtil.TrySetActive(this.TimeType, true);
            }
        }
        else
        {
            GameKit.UIUtil.TrySetTexture(this.Icon, this.assetDictionary, this.entity.DefaultTimeTypeIconAssetCode);
            GameKit.UIUtil.TrySetTexture(this.Full, this.assetDictionary, this.entity.DefaultTimeTypeTextureAssetCode);
        }

        if (this.TimeTypes != null)
        {
            // The i-th sprite in the list stands for TimeTypeByIndex(i), so the serialized list
            // order must match that index order. Time types the entity has show white; the others
            // show gray.
            var i = 0;
            foreach (UISprite t in this.TimeTypes)
            {
                var keyTimeType = Background.TimeTypeByIndex(i);
                t.spriteName = Background.TimeTypeSpriteName(keyTimeType);

                // 背景が解禁されているか
                if (entity.HasTimeType(keyTimeType))
                {
                    t.color = Color.white;
                }
                else
                {
                    t.color = Color.gray;
                }
                i++;
            }
        }
    }

    // 大きい画像はあとでローディングする
    public void LoadLazyAssets()
    {
        // Must choose asset codes exactly as AfterBindEntityToView does, so that lazy loading
        // fills the same textures; UnloadLazyAssets repeats the same choice to release them.
        if (this.timeType != null)
        {
            GameKit.UIUtil.TrySetTextureLazy(this.Icon, this.assetDictionary, this.entity.TimeTypeIconAssetCode(this.timeType.Value));
            GameKit.UIUtil.TrySetTextureLazy(this.Full, this.assetDictionary, this.entity.TimeTypeTextureAssetCode(this.timeType.Value));
        }
        else
        {
            GameKit.UIUtil.TrySetTextureLazy(this.Icon, this.assetDictionary, this.entity.DefaultTimeTypeIconAssetCode);
            GameKit.UIUtil.TrySetTextureLazy(this.Full, this.assetDictionary, this.entity.DefaultTimeTypeTextureAssetCode);
        }
    }

    public void UnloadLazyAssets()
    {
        if (this.timeType != null)
        {
            GameKit.UIUtil.TryUnSetTextureLazy(this.Icon, this.assetDictionary, this.entity.TimeTypeIconAssetCode(this.timeType.Value));
            GameKit.UIUtil.TryUnSetTextureLazy(this.Full, this.assetDictionary, this.entity.TimeTypeTextureAssetCode(this.timeType.Value));
        }
        else
        {
            GameKit.UIUtil.TryUnSetTextureLazy(this.Icon, this.assetDictionary, this.entity.DefaultTimeTypeIconAssetCode);
            GameKit.UIUtil.TryUnSetTextureLazy(this.Full, this.assetDictionary, this.entity.DefaultTimeTypeTextureAssetCode);
        }
    }
}
