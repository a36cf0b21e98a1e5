/*
 * Plays a looping background animation whose root part is chosen by cadence level. Initialize must
 * run first, since it adds a motion view to the parent controller and loads the animation asset
 * that Play reads from. Each Play call destroys the object left by the previous loop before
 * starting the new one, so only the latest loop object is held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YowapedaCyclingBackgroundAnimationView : PlainView
{
    SsMotionView animationView;
    SsAnimationAsset animationAsset;
    GameObject animationObject;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaCyclingBackgroundAnimationView");
        }
    }

    private class PartsRootName
    {
        public static readonly string Level1 = "animation_cadence1";
        public static readonly string Level2 = "animation_cadence2";
        public static readonly string Level3 = "animation_cadence3";
    }

    public void Initialize(string animationAssetCode, Dictionary<string, Asset> assetDictionary)
    {
        animationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth);

        animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(assetDictionary.Asset(animationAssetCode));
    }

    public void Play(YowapedaCyclingMiniCharacterView.CadenceLevelType cadenceLevel)
    {
        // Without this, the earlier loop object would stay in the scene when the cadence level
        // changes.
        if (animationObject != null)
        {
            UnityEngine.Object.Destroy(animationObject);
        }

        // Level1 is also the fallback for any value the switch does not list. Normal and Lv1 share
        // it, and Lv2, for example, selects "animation_cadence2".
        var rootName = PartsRootName.Level1;
        switch (cadenceLevel)
        {
            case YowapedaCyclingMiniCharacterView.CadenceLevelType.Normal:
            case YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv1:
                rootName = PartsRootName.Level1;
                break;
            case YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv2:
                rootName = PartsRootName.Level2;
                break;
            case YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv3:
                rootName = PartsRootName.Level3;
                break;
        }
        var rootPrefab = animationAsset.GetRootPrefab(rootName);
        animationObject = animationView.PlayLoop(rootPrefab, Vector3.zero);
    }
}
