/*
 * Switches a quest screen between two background states by toggling three objects: the quest
 * area's own texture with the mask hidden, or the shared moving loop texture with the mask shown.
 * Each method sets all three objects, so the two can be called in any order.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestBackground : MonoBehaviour
{
    [SerializeField]
    private UITexture loopBackgroundTexture;

    [SerializeField]
    private UITexture backgroundTexture;

    [SerializeField]
    private UISprite mask;

    public void ChangeBackground(QuestArea questArea, Dictionary<string, Asset> assetMap)
    {
        // Indexing throws KeyNotFoundException if the area's asset code is missing from assetMap,
        // and the as cast yields null for a non-texture asset.
        var backgroundTexture = assetMap[questArea.BackgroundAssetCode].MainAsset as Texture2D;
        this.backgroundTexture.SetTexture(backgroundTexture);
        this.mask.gameObject.SetActive(false);                  //背景のみ変更
        this.backgroundTexture.gameObject.SetActive(true);
        this.loopBackgroundTexture.gameObject.SetActive(false);
    }

    public void ShowCommonBackground()
    {
        this.mask.gameObject.SetActive(true);                   //落ち着いたテクスチャに戻す
        this.backgroundTexture.gameObject.SetActive(false);
        this.loopBackgroundTexture.gameObject.SetActive(true);  //戦闘中の移動背景
    }
}
