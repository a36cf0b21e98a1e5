/*
 * Loads the Background20 preload asset asynchronously and sets its main texture on the background
 * once it arrives.
 */
using UnityEngine;

public class LoginBonusBackgroundView : PlainView
{
    [SerializeField]
    UITexture background;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/LoginBonusBackgroundView");
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize()
    {

        GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background20, (_asset) =>
        {
            background.SetTexture(_asset.GetMainAsset<Texture2D>());
        });
    }

}
