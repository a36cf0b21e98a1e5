/*
 * Plays the one-shot start animation and reports its end through a completion action. Initialize
 * adds a motion view and loads the asset, and Play uses the start root from that asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YowapedaCyclingOpeningAnimationView : PlainView
{
    SsMotionView animationView;
    SsAnimationAsset animationAsset;
    GameObject animationObject;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaCyclingOpeningAnimationView");
        }
    }

    private class PartsRootName
    {
        public static readonly string Start = "start";
    }

    public void Initialize(string animationAssetCode, Dictionary<string, Asset> assetDictionary)
    {
        animationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth);

        animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(assetDictionary.Asset(animationAssetCode));
    }

    public void Play(Action completion)
    {
        var rootPrefab = animationAsset.GetRootPrefab(PartsRootName.Start);
        animationObject = animationView.PlayOnce(rootPrefab, Vector3.zero, true, (_go) =>
        {
            if (completion != null)
            {
                completion();
            }
        });
    }

    /// <summary>
    /// The motion view was added to the parent controller rather than created as a child, so it is
    /// closed here along with this view if it exists.
    /// </summary>
    protected override void close()
    {
        if (animationView != null)
        {
            animationView.Close();
        }
    }
}
