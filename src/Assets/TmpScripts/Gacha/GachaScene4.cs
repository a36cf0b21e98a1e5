/*
 * Plays the fourth gacha animation stage for one drawn card. A back and a front SsMotionView play
 * the same clip name, while a MiniCharacterView shows the card's character between them.
 * Initialize must run first: it creates that character view and starts loading the character
 * motions, and the ready flag it sets decides whether a character or a placeholder is shown. Play
 * chooses the clip by comparing the card's actual rarity with its expected one. A card that turns
 * out rarer plays an upgrade clip that starts in the character's default costume and switches to
 * the card's own at the "changeCostume" frame. The front clip's end drives completion and cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// ガチャ実行中アニメーション：[かきかきした結果表示中まで]
/// </summary>
public class GachaScene4 : MonoBehaviour
{
    [SerializeField]
    private Texture2D commonTexture;

    [SerializeField]
    private Texture2D stageTexture;

    [SerializeField]
    private UILabel noImagePlaceHolder;

    [SerializeField]
    private UITexture noSsPlaceHolder;

    /// <summary>
    /// Set by Initialize and read on each Play call.
    /// </summary>
    private SsAnimationAsset scene4AnimationAsset;

    private SsMotionView ssMotionViewBack;
    private SsMotionView ssMotionViewFront;
    /// <summary>
    /// Created once in Initialize on GameLayerL2, between the back (L1) and front (L6) motion
    /// views. Play shows it, and the front clip's end hides it.
    /// </summary>
    private MiniCharacterView characterView;
    /// <summary>
    /// The character object now shown, kept so it can be hidden on a costume change or when the
    /// clip ends. It is null when a placeholder is shown.
    /// </summary>
    private GameObject characterAnimationObject;

    /// <summary>
    /// Set by the Ready callback. Until then, ShowMiniCharacter always falls back to the
    /// placeholders.
    /// </summary>
    private bool characterAnimationAssetReady = false;

    private static class PartsRootNames
    {
        public static readonly string AnimationBack = "animation_back";
        public static readonly string AnimationFront = "animation_front";
    }

    private static class AnimationNames
    {
        public static readonly string Pattern1 = "pattern__1";
        public static readonly string Pattern1to2 = "pattern__1 to 2";
        public static readonly string Pattern1to2to3 = "pattern__1 to 2 to 3";
        public static readonly string Pattern1to3 = "pattern__1 to 3";
        public static readonly string Pattern2 = "pattern__2";
        public static readonly string Pattern2to3 = "pattern__2 to 3";
        public static readonly string Pattern3 = "pattern__3";
    }

    public void Initialize(SsAnimationAsset scene4AnimationAsset, List<UserCard> userCards, List<Card.RareType> expectedRareTypes, Dictionary<string, Asset> assetDictionary)
    {
        this.scene4AnimationAsset = scene4AnimationAsset;

        characterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL2);
        // Only assets already present and loaded in assetDictionary are passed on. Anything else
        // is left out and later shows the placeholder.
        var assets = new Dictionary<string, Asset>();
        // userCards and expectedRareTypes are read with the same index, so the expected list needs
        // at least as many entries as there are cards.
        for (var i = 0; i < userCards.Count; i++)
        {
            if(assetDictionary.ContainsKey(userCards[i].MiniCharacterAssetCode) && assetDictionary[userCards[i].MiniCharacterAssetCode].IsLoaded)
            {
                assets[userCards[i].MiniCharacterAssetCode] = assetDictionary[userCards[i].MiniCharacterAssetCode];
            }

            // The default costume asset is only needed when the card's rarity differs from the
            // expected one, since only then does Play start with it.
            if (userCards[i].RareType != expectedRareTypes[i] && assetDictionary.ContainsKey(userCards[i].Character.CharacterSsDefaultAssetCode) && assetDictionary[userCards[i].Character.CharacterSsDefaultAssetCode].IsLoaded)
            {
                assets[userCards[i].Character.CharacterSsDefaultAssetCode] = assetDictionary[userCards[i].Character.CharacterSsDefaultAssetCode];
            }
        }
        // Loading the character motions runs in the background, so Play can start before the
        // callback fires.
        characterView.SsMotionManager.Ready(
            assets,
            () =>
            {
                characterAnimationAssetReady = true;
            }
        );
    }

    /// <summary>
    /// Must be called after Initialize, with one of the cards passed there and its expected rarity.
    /// </summary>
    public void Play(UserCard userCard, Card.RareType expectedRareType, Action completion)
    {
        this.ssMotionViewBack = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL1);
        this.ssMotionViewFront = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL6);
        characterView.gameObject.SetActive(true);

        noImagePlaceHolder.TrySetActive(false);
        noSsPlaceHolder.TrySetActive(false);

        var rootObjectBack = scene4AnimationAsset.GetRootPrefab(PartsRootNames.AnimationBack);
        var rootObjectFront = scene4AnimationAsset.GetRootPrefab(PartsRootNames.AnimationFront);
        // Rarities not listed in the switch keep pattern__1 and the card's own mini character
        // asset.
        var animationName = AnimationNames.Pattern1;
        var sdAssetCode = userCard.MiniCharacterAssetCode;
        // Example: an SR card expected as R plays "pattern__1 to 2" and starts in the default
        // costume. A UR or MR card expected as SR plays "pattern__2 to 3", and one expected as N
        // plays "pattern__1 to 2 to 3". When the expected rarity matches, the plain pattern plays
        // with the card's own asset.
        switch (userCard.RareType)
        {
            case Card.RareType.N:
            case Card.RareType.HN:
            case Card.RareType.R:
                animationName = AnimationNames.Pattern1;
                sdAssetCode = userCard.MiniCharacterAssetCode;
                break;
            case Card.RareType.SR:
                if (expectedRareType == Card.RareType.SR)
                {
                    animationName = AnimationNames.Pattern2;
                    sdAssetCode = userCard.MiniCharacterAssetCode;
                }
                else
                {
                    animationName = AnimationNames.Pattern1to2;
                    sdAssetCode = userCard.Character.CharacterSsDefaultAssetCode;
                }
                break;
            case Card.RareType.UR:
            case Card.RareType.MR:
                // Relies on the numeric order of the rarity enum: any expected value at or after
                // UR counts as a match.
                if ((Card.RareType.UR <= expectedRareType))
                {
                    animationName = AnimationNames.Pattern3;
                    sdAssetCode = userCard.MiniCharacterAssetCode;
                }
                else if (expectedRareType == Card.RareType.SR)
                {
                    animationName = AnimationNames.Pattern2to3;
                    sdAssetCode = userCard.Character.CharacterSsDefaultAssetCode;
                }
                else
                {
                    animationName = AnimationNames.Pattern1to2to3;
                    sdAssetCode = userCard.Character.CharacterSsDefaultAssetCode;
                }
                break;
        }

        // The back clip has an empty end callback; only the front clip finishes the stage.
        var animationObjectBack = this.ssMotionViewBack.PlayOnce(rootObjectBack, animationName, Vector3.zero, false, _ =>
        {
        });

        var animationObjectFront = this.ssMotionViewFront.PlayOnce(rootObjectFront, animationName, Vector3.zero, false, _ =>
        {
            // Cleanup waits one frame, while completion is called right after the placeholder
            // texture is hidden.
            StartCoroutine(DelayOneFrame(() =>
            {
                if (this.ssMotionViewBack != null)
                {
                    this.ssMotionViewBack.Close();
                    this.ssMotionViewBack = null;
                }
                if (this.ssMotionViewFront != null)
                {
                    this.ssMotionViewFront.Close();
                    this.ssMotionViewFront = null;
                }
                // The character view is hidden but kept, so later Play calls reuse it and the
                // motions loaded in Initialize.
                characterView.gameObject.SetActive(false);
                if (this.characterAnimationObject != null)
                {
                    this.characterAnimationObject.SetActive(false);
                }
            }));
            noSsPlaceHolder.TrySetActive(false);
            completion();
        });

        // At frame 0 of the front clip, the character chosen above appears: the default costume
        // for an upgrade, otherwise the card's own.
        animationObjectFront.AddComponent<SsMotionFrameCallBack>().Initialize(0, () => {
            ShowMiniCharacter(sdAssetCode);
        }, null);

        var frameCallback = new Dictionary<string, Action>
        {
            {
                "changeCostume", () =>
                {
                    // Only upgrades swap the costume. When rarities match, the character shown at
                    // frame 0 is already the card's own.
                    if (userCard.RareType != expectedRareType)
                    {
                        if (this.characterAnimationObject != null)
                        {
                            this.characterAnimationObject.SetActive(false);
                        }
                        ShowMiniCharacter(userCard.MiniCharacterAssetCode);
                    }
                }
            },
            {
                "seRank1", () =>
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GachaRank1);
                }
            },
            {
                "seRank2", () =>
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GachaRank2);
                }
            },
            {
                "seRank3", () =>
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GachaRank3);
                }
            }
        };
        SsMotionUtil.SetCallBack(animationObjectFront, frameCallback);

        SsMotionUtil.SetMaterialTexture(animationObjectBack.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
        SsMotionUtil.SetMaterialTexture(animationObjectBack.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_bg-stage", this.stageTexture);
        SsMotionUtil.SetMaterialTexture(animationObjectFront.GetComponentInChildren<Script_SpriteStudio_Root>(), "_common_common", this.commonTexture);
        foreach (var effect in animationObjectBack.GetComponentsInChildren<Script_SpriteStudio_RootEffect>())
        {
            SsMotionUtil.SetMaterialTexture(effect, "_common_common", this.commonTexture);
        }
        foreach (var effect in animationObjectFront.GetComponentsInChildren<Script_SpriteStudio_RootEffect>())
        {
            SsMotionUtil.SetMaterialTexture(effect, "_common_common", this.commonTexture);
        }
    }

    /// <summary>
    /// Shows a character only once loading has finished and the asset code was loaded. Otherwise it
    /// shows the text and image placeholders at y -170.
    /// </summary>
    private void ShowMiniCharacter(string sdAssetCode)
    {
        // Cleared first so that a fallback to the placeholders leaves no stale object for the
        // end-of-clip cleanup to hide.
        this.characterAnimationObject = null;
        if (characterAnimationAssetReady && characterView.SsMotionManager.Contains(sdAssetCode))
        {
            // The character is placed 158 units below center at 0.75 scale and loops the Wait
            // motion.
            characterView.SsMotionManager.Show(sdAssetCode, new Vector3(0, -158, 0), new Vector3(0.75f, 0.75f, 0.75f));
            characterView.PlayLoop(sdAssetCode, MiniCharacterView.MotionType.Wait, 1, 0);
            this.characterAnimationObject = characterView.SsMotionManager.GetBaseObject(sdAssetCode);
        }
        else
        {
            noImagePlaceHolder.transform.localPosition = new Vector3(0, -170, 0);
            // The placeholder image is loaded from Resources on each fallback.
            noSsPlaceHolder.SetTexture(Resources.Load<Texture2D>("Textures/Gacha/placeholder-ss"));
            noImagePlaceHolder.TrySetActive(true);
            noSsPlaceHolder.TrySetActive(true);
        }
    }

    /// <summary>
    /// Waits one frame before running the callback; started with StartCoroutine on this component.
    /// </summary>
    private IEnumerator DelayOneFrame(Action callback)
    {
        yield return null;
        callback();
    }
}
