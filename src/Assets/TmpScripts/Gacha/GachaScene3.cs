/*
 * Plays the third gacha animation stage. The clip is picked by how many expected rarities were
 * passed, and each star slot in it gets a texture for its rarity. Initialize supplies the motion
 * asset and the list. Play adds a SsMotionView on GameLayerL3, runs the clip once, calls the
 * completion when it ends and closes the view one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ実行中アニメーション：[いいものがでるかな？などまで]
/// </summary>
public class GachaScene3 : MonoBehaviour
{
    [SerializeField]
    private Texture2D commonTexture;

    [SerializeField]
    private Texture2D stageTexture;

    [SerializeField]
    private Texture2D type0StarTexture;

    [SerializeField]
    private Texture2D type1StarTexture;

    [SerializeField]
    private Texture2D type2StarTexture;

    [SerializeField]
    private Texture2D type3StarTexture;

    private SsAnimationAsset scene3AnimationAsset;
    /// <summary>
    /// One entry per star slot. The count picks the clip, and the order fixes which slot shows
    /// which star.
    /// </summary>
    private List<Card.RareType> expectedRareTypes;

    private SsMotionView ssMotionView;

    private static class PartsRootNames
    {
        public static readonly string Animation = "animation";
    }

    private static class AnimationNames
    {
        public static readonly string Format = "pattern__{0}";
    }

    public void Initialize(SsAnimationAsset scene3AnimationAsset, List<Card.RareType> expectedRareTypes)
    {
        this.scene3AnimationAsset = scene3AnimationAsset;
        this.expectedRareTypes = expectedRareTypes;
    }

    public void Play(Action completion)
    {
        this.ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL3);
        var rootObject = scene3AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        // For example, three entries give "pattern__3", so the asset must contain a clip with that
        // name.
        var animationName = string.Format(AnimationNames.Format, expectedRareTypes.Count);
        var animationObject = this.ssMotionView.PlayOnce(rootObject, animationName, Vector3.zero, false, _ =>
        {
            StartCoroutine(DelayOneFrame(() =>
            {
                if (this.ssMotionView != null)
                {
                    this.ssMotionView.Close();
                    this.ssMotionView = null;
                }
            }));
            completion();
        });
        SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
        SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_bg-stage", this.stageTexture);
        // Effect roots inside the clip share the common texture.
        foreach (var effect in animationObject.GetComponentsInChildren<Script_SpriteStudio_RootEffect>())
        {
            SsMotionUtil.SetMaterialTexture(effect, "_common_common", this.commonTexture);
        }
        // Slot names are 1-based and padded to two digits: entry 0 fills "pic-star_replace_01" and
        // entry 9 fills "pic-star_replace_10".
        for (var i = 0; i < expectedRareTypes.Count; i++)
        {
            Texture2D texture;
            // N, HN and any value not listed use the type0 texture. R, SR and UR use type1, type2
            // and type3.
            switch (expectedRareTypes[i])
            {
                case Card.RareType.N:
                case Card.RareType.HN:
                default:
                    texture = this.type0StarTexture;
                    break;
                case Card.RareType.R:
                    texture = this.type1StarTexture;
                    break;
                case Card.RareType.SR:
                    texture = this.type2StarTexture;
                    break;
                case Card.RareType.UR:
                    texture = this.type3StarTexture;
                    break;
            }
            SsMotionUtil.SetMaterialTexture(animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), string.Format("pic-star_replace_{0:D2}", i + 1), texture);
        }
    }

    /// <summary>
    /// Puts the callback off by one frame, so the close runs after completion has been called.
    /// </summary>
    private IEnumerator DelayOneFrame(Action callback)
    {
        yield return null;
        callback();
    }
}
