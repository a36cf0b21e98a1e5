/*
 * Tab item that shows onTexture while focused and offTexture otherwise on one UITexture.
 */
using GameKit;
using UnityEngine;


public class TextureSwitchingTabBarItem : TabBarItem
{
    [SerializeField]
    UITexture texture;
    [SerializeField]
    Texture2D onTexture;
    [SerializeField]
    Texture2D offTexture;

    public override void OnChangeFocus(bool focus)
    {
        UIUtil.TrySetTexture(texture, focus ? onTexture : offTexture);
    }
}
