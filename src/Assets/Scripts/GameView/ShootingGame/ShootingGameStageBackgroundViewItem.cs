/*
 * Applies one background texture, looked up by asset code in the asset dictionary, to the item's
 * serialized UITexture.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ShootingGameStageBackgroundViewItem : MonoBehaviour
{
    [SerializeField]
    private UITexture texture;

    public void Initialize(string assetCode, Dictionary<string, Asset> assetDictionary)
    {
        UIUtil.TrySetTexture(texture, assetDictionary, assetCode);
    }
}
