/*
 * Sets up a dialog that shows a title and a description image taken from an asset dictionary, and
 * sizes its background to that image plus fixed padding.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class DescriptionDialogView : TweenView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Purchase/DescriptionDialogView"); } }

    [SerializeField]
    private UILabel titleLable;

    [SerializeField]
    private UITexture texture;

    [SerializeField]
    private UIWidget backgroundWidget;


    public void Initialize(string title, string descriptionAssetCode, Dictionary<string, Asset> assetDictionary)
    {
        UIUtil.TrySetText(this.titleLable, title);
        UIUtil.TrySetTexture(texture, assetDictionary, descriptionAssetCode);

        // The background is the texture size plus 100 in width and 240 in height, so a 400×300
        // texture gives 500×540; a missing asset code throws here.
        int backgroundWidth = assetDictionary[descriptionAssetCode].GetMainAsset<Texture2D>().width + 100;
        int backgroundHeight = assetDictionary[descriptionAssetCode].GetMainAsset<Texture2D>().height + 240;
        // Negative half-size offsets centre the rect on the widget origin, and integer division
        // truncates, so a width of 501 starts at -250.
        backgroundWidget.SetRect(-backgroundWidth / 2, -backgroundHeight / 2, backgroundWidth, backgroundHeight);
        texture.MakePixelPerfect();
    }
}
