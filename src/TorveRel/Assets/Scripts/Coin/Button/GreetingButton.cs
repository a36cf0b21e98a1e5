/*
 * Greeting button that starts on its default sprite and is hidden when no greeting is available.
 * It can switch to a custom texture from an asset dictionary, and it forwards clicks to the
 * callback passed to Initialize.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class GreetingButton : MonoBehaviour
{
    [SerializeField]
    UISprite defaultSprite;

    [SerializeField]
    UITexture customizeTexture;

    Action onClick;

    public void Initialize(bool greetingAvailable, Action onClick)
    {
        UIUtil.TrySetActive(this.defaultSprite, true);
        UIUtil.TrySetActive(this.customizeTexture, false);
        UIUtil.TrySetActive(this.gameObject, greetingAvailable);
        this.onClick = onClick;
    }

    public void ChangeTexture(string assetCode, Dictionary<string, Asset> assetDictionary)
    {
        // An empty code, or a null or empty dictionary, leaves the current sprite and texture
        // state unchanged instead of switching to the custom texture.
        if (string.IsNullOrEmpty(assetCode) || assetDictionary.IsNullOrEmpty())
        {
            return;
        }
        UIUtil.TrySetActive(this.defaultSprite, false);
        UIUtil.TrySetActive(this.customizeTexture, true);
        UIUtil.TrySetTexture(this.customizeTexture, assetDictionary, assetCode);
    }

    public void OnClickGreeting()
    {
        if (this.onClick != null)
        {
            this.onClick();
        }
    }
}
