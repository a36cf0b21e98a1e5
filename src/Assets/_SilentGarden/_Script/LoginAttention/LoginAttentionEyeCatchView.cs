/*
 * Shows a full-screen image for a login attention and reports taps through onTouchScreen. Taps are
 * ignored until EnableTouchScreen is called. On full-screen controllers the texture gets an
 * expander that fits it by height.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LoginAttentionEyeCatchView : PlainView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/LoginAttention/LoginAttentionEyeCatchView"); } }

    [SerializeField]
    private UITexture texture;

    private bool isTouchScreenAvailable;

    public void Initialize(string assetCode, Dictionary<string,Asset> assetDictionary, Action onTouchScreen)
    {
        UIUtil.TrySetTexture(texture, assetDictionary, assetCode);

        if(ParentController().IsFullScreen)
        {
            var expander = texture.gameObject.AddComponent<FullScreenExpander>();
            expander.Initialize(FullScreenExpander.FitType.Height);
        }

        var clickEvent = ComponentUtil.GetComponent<TouchEventListener>(gameObject);
        clickEvent.onClick += (_go, _pos) =>
        {
            if (isTouchScreenAvailable && onTouchScreen != null)
            {
                onTouchScreen();
            }
        };
    }

    public void EnableTouchScreen()
    {
        isTouchScreenAvailable = true;
    }
}
