/*
 * Places two mini characters at the positions and scales of two serialized transforms and makes
 * both loop a dance motion chosen by cadence level. Initialize copies the two named assets into
 * their own dictionary and adds a MiniCharacterView with effects disabled. Both characters are
 * shown only once the motion manager's ready callback runs, and that callback then calls
 * completion. Play should therefore wait for that completion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YowapedaCyclingMiniCharacterView : PlainView
{
    [SerializeField]
    Transform leftMiniCharacterTransform;

    [SerializeField]
    Transform rightMiniCharacterTransform;

    string leftAssetCode;

    string rightAssetCode;

    Dictionary<string, Asset> assetDictionary;

    MiniCharacterView miniCharacterView;


    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaCyclingMiniCharacterView");
        }
    }

    /// <summary>
    /// Cadence levels, which the background animation view also uses. Their integer values feed the
    /// dance play code.
    /// </summary>
    public enum CadenceLevelType
    {
        Normal = 0,
        Lv1 = 1,
        Lv2 = 2,
        Lv3 = 3,
    }

    public void Initialize(string leftAssetCode, string rightAssetCode, Dictionary<string, Asset> assetDictionary, Action completion)
    {
        this.leftAssetCode = leftAssetCode;
        this.rightAssetCode = rightAssetCode;

        var characterAssets = new Dictionary<string, Asset>();
        // Dictionary.Add throws on a duplicate key, so the left and right asset codes must differ.
        characterAssets.Add(leftAssetCode, assetDictionary.Asset(leftAssetCode));
        characterAssets.Add(rightAssetCode, assetDictionary.Asset(rightAssetCode));

        miniCharacterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, Layer.LayerDepth);
        miniCharacterView.DisableEffect();
        miniCharacterView.SsMotionManager.Ready(characterAssets, () =>
        {
            miniCharacterView.SsMotionManager.Show(leftAssetCode, leftMiniCharacterTransform.localPosition, leftMiniCharacterTransform.localScale);
            miniCharacterView.SsMotionManager.Show(rightAssetCode, rightMiniCharacterTransform.localPosition, rightMiniCharacterTransform.localScale);

            if (completion != null)
            {
                completion();
            }
        });          
    }

    public void Play(CadenceLevelType cadenceLevel)
    {
        MiniCharacterView.MotionType motionType = MiniCharacterView.MotionType.Dance;
        // Play codes start at one, so Normal gives 1 and Lv3 gives 4.
        int playCode = (int)cadenceLevel + 1;
        miniCharacterView.PlayLoop(leftAssetCode, motionType, playCode);
        miniCharacterView.PlayLoop(rightAssetCode, motionType, playCode);
    }
}
