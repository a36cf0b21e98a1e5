/*
 * One entry of the curved selector. It keeps a texture asset code and asset dictionary so its
 * image is loaded while visible and released when hidden. The selector moves and scales only the
 * inner texture, so the item's own widget and the list spacing stay fixed. Every method is virtual
 * so subclasses can replace it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The selector reads each item's UIWidget for spacing, scrolling and visibility checks.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class CurvedScrollSelectorItem : MonoBehaviour
{
    [SerializeField]
    UITexture texture;

    string textureAssetCode;
    Dictionary<string, Asset> assetDictionary;
    Action<CurvedScrollSelectorItem> onClick;

    public virtual void Initialize(string textureAssetCode, Dictionary<string, Asset> assetDictionary, Action<CurvedScrollSelectorItem> onClick)
    {
        this.textureAssetCode = textureAssetCode;
        this.assetDictionary = assetDictionary;
        this.onClick = onClick;
    }

    public virtual void OnClick()
    {
        if (onClick != null)
        {
            onClick(this);
        }
    }

    public virtual void SetVisible(bool state)
    {
        if (state)
        {
            GameKit.UIUtil.TrySetTextureLazy(texture, assetDictionary, textureAssetCode);
        }
        else
        {
            GameKit.UIUtil.TryUnSetTextureLazy(texture, assetDictionary, textureAssetCode);
        }
    }

    public virtual void SetImageOffset(Vector2 offset, float scale)
    {
        var currentPos = texture.transform.localPosition;
        // The existing z is kept, so draw depth is unchanged, and z scale stays 1.
        texture.transform.localPosition = new Vector3(offset.x, offset.y, currentPos.z);
        texture.transform.localScale = new Vector3(scale, scale, 1);
    }
}
