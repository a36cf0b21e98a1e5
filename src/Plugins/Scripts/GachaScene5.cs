/*
 * Plays the card-reveal animation for one drawn card and shows the card's name, English name, line
 * and, for UR cards, a special comment over it. Initialize stores the cards and asset map, and
 * Play then picks textures and starts a one-shot animation. Events fired by that animation show
 * the labels, pause for a tap or present the dismiss tap. When the one-shot ends, a looping
 * animation of the same rarity replaces it and the labels are rebound onto it. A tap after the
 * name appears tears everything down and calls the completion passed to Play.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GameKit;
using TMPro;
using UniRx;
using UnityEngine;

public class GachaScene5 : MonoBehaviour
{
    private static class PartsRootNames
    {
        public static readonly string Animation = "animation";
        public static readonly string AnimationFront = "animation_front";
    }

    private static class AnimationNames
    {
        /// <summary>
        /// Formatted with the card's RareTypeId, so a value of 4 gives "pattern__4" for the
        /// one-shot and "pattern__4_loop" for the loop.
        /// </summary>
        public static readonly string RareTypeFormat = "pattern__{0}";
        public static readonly string LoopRareTypeFormat = "pattern__{0}_loop";
    }

    /// <summary>
    /// Event names raised by the one-shot animation, each mapped to a handler in PlayAnimation.
    /// </summary>
    private static class CallbackKeys
    {
        public static readonly string ShowEnglishName = "showRomajiName";
        public static readonly string ShowName = "showName";
        public static readonly string ShowSerif = "showSerif";
        public static readonly string ShowSpecialComment = "showSpecialComment";
        public static readonly string FadeSpecialComment = "fadeSpecialComment"; 
        public static readonly string Pause = "pause";
    }

    [SerializeField] private Texture2D commonTexture;
    [SerializeField] private TextMeshPro characterName;
    [SerializeField] private TextMeshPro characterEnglishName;
    [SerializeField] private UILabel characterSerif;
    [SerializeField] private UILabel characterSpecialComment;
    [SerializeField] private UILabel noImagePlaceHolderLabel;
    [SerializeField] private UITexture noImagePlaceHolderTexture;

    private GachaAnimationType animationType;
    private SsAnimationAsset scene5AnimationAsset;
    private List<UserCard> userCards;
    private Dictionary<string, Asset> assetMap;
    private Action completion;
    private SsMotionView ssMotionView1;
    private SsMotionView ssMotionView2;
    /// <summary>
    /// Shared by the name-shown and pause handlers; whichever presented last is the view that
    /// ResumeAnimation or OnTouchScreen closes.
    /// </summary>
    private TouchScreenView touchScreenView;
    /// <summary>
    /// The one-shot animation instance; it is destroyed once the loop takes over or on dismissal.
    /// </summary>
    private GameObject animationObject;
    private GameObject loopAnimationObject;

    /// <summary>
    /// Must run before Play, which indexes userCards and reads assetMap. Both name labels get the
    /// same font asset but different materials.
    /// </summary>
    public void Initialize(GachaAnimationType animationType, SsAnimationAsset scene5AnimationAsset, List<UserCard>userCards, Dictionary<string, Asset> assetMap, Asset fontAsset)
    {
        this.animationType = animationType;
        this.userCards = userCards;
        this.assetMap = assetMap;
        this.scene5AnimationAsset = scene5AnimationAsset;

        characterName.font = fontAsset.GetObject<TMP_FontAsset>("FOT-CometStd-B SDF");
        characterName.fontMaterial =
            fontAsset.GetObject<Material>("FOT-CometStd-B SDF Character Name");
        // The shader is looked up by name and assigned onto the material after that material is
        // set on the label.
        characterName.fontMaterial.shader = Shader.Find("TextMeshPro/Distance Field");

        characterEnglishName.font = fontAsset.GetObject<TMP_FontAsset>("FOT-CometStd-B SDF");
        characterEnglishName.fontMaterial =
            fontAsset.GetObject<Material>("FOT-CometStd-B SDF Character English Name");
        characterEnglishName.fontMaterial.shader = Shader.Find("TextMeshPro/Distance Field");
    }

    /// <summary>
    /// cardIndex must be a valid index into the list given to Initialize. Every overlay starts
    /// hidden, and the animation's events show them.
    /// </summary>
    public void Play(int cardIndex, Action completion)
    {
        UIUtil.TrySetActive(characterName, false);
        UIUtil.TrySetActive(characterEnglishName, false);
        UIUtil.TrySetActive(characterSerif, false);
        UIUtil.TrySetActive(characterSpecialComment, false);
        UIUtil.TrySetActive(noImagePlaceHolderLabel, false);
        UIUtil.TrySetActive(noImagePlaceHolderTexture, false);

        characterName.text = SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(userCards[cardIndex].CharacterId);
        characterEnglishName.text =
            SingletonInstance<CharacterNameCatalog>.SharedInstance.GetEnglishName(userCards[cardIndex].CharacterId);
        // Strips tabs, newlines and carriage returns, so "Hi\nthere" becomes "Hithere".
        characterSerif.text = Regex.Replace(userCards[cardIndex].Comment, "\\t|\\n|\\r", string.Empty);

        this.completion = completion;

        ssMotionView1 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab,
            LayerDefine.LayerDepth.GameLayerL4);

        Texture2D characterTexture;
        bool showCharacterPlaceholder;
        // The card art is used only when its asset is in the map and loaded. Otherwise a
        // placeholder texture is used and the flag makes the name event show the no-image
        // silhouette.
        if (assetMap.ContainsKey(userCards[cardIndex].TransparentFullAssetCode) &&
            assetMap[userCards[cardIndex].TransparentFullAssetCode].IsLoaded)
        {
            characterTexture = assetMap[userCards[cardIndex].TransparentFullAssetCode].GetMainAsset<Texture2D>();
            showCharacterPlaceholder = false;
        }
        else
        {
            characterTexture = Resources.Load<Texture2D>("Textures/Gacha/placeholder-character");
            showCharacterPlaceholder = true;
        }

        Texture2D bgTexture;
        if (assetMap.ContainsKey(userCards[cardIndex].GachaBgTextureAssetCode) && assetMap[userCards[cardIndex].GachaBgTextureAssetCode].IsLoaded)
        {
            bgTexture = assetMap[userCards[cardIndex].GachaBgTextureAssetCode].GetMainAsset<Texture2D>();
        }
        else
        {
            bgTexture = Resources.Load<Texture2D>("Textures/Gacha/placeholder-bg");
        }

        PlayAnimation(cardIndex, characterTexture, bgTexture, showCharacterPlaceholder);
    }

    /// <summary>
    /// Reuses an existing TransformBinder or adds one, so repeated binds never stack components.
    /// The name is tilted 6 degrees about z.
    /// </summary>
    private void BindCharacterName(GameObject parentObject)
    {
        var transformBinder = characterName.gameObject.GetComponent<TransformBinder>();
        if (transformBinder == null) transformBinder = characterName.gameObject.AddComponent<TransformBinder>();

        transformBinder.Bind(parentObject, Vector2.zero, Vector2.zero, Quaternion.Euler(new Vector3(0, 0, 6)));
    }

    private void BindCharacterEnglishName(GameObject parentObject)
    {
        var transformBinder = characterEnglishName.gameObject.GetComponent<TransformBinder>();
        if (transformBinder == null) transformBinder = characterEnglishName.gameObject.AddComponent<TransformBinder>();

        transformBinder.Bind(parentObject, Vector2.zero, Vector2.zero, Quaternion.Euler(new Vector3(0, 0, 6)));
    }

    /// <summary>
    /// The line label gets a (40, -8) first vector and a -6 degree tilt, mirroring the names' tilt.
    /// </summary>
    private void BindCharacterSerif(GameObject parentObject)
    {
        var transformBinder = characterSerif.gameObject.GetComponent<TransformBinder>();
        if (transformBinder == null) transformBinder = characterSerif.gameObject.AddComponent<TransformBinder>();

        transformBinder.Bind(parentObject, new Vector2(40f, -8f), Vector2.zero, Quaternion.Euler(new Vector3(0, 0, -6)));
    }

    /// <summary>
    /// Starts the one-shot animation, swaps its placeholder materials for the real textures and
    /// registers the event handlers. Its end callback chains into PlayLoopAnimation with the same
    /// textures.
    /// </summary>
    private void PlayAnimation(int cardIndex, Texture2D characterTexture, Texture2D bgTexture, bool showCharacterPlaceholder)
    {
        Script_SpriteStudio_Root prefab = scene5AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        string animationName = string.Format(AnimationNames.RareTypeFormat, userCards[cardIndex].RareTypeId);

        animationObject = ssMotionView1.PlayOnce(prefab, animationName, Vector3.zero, false, _ =>
        {
            PlayLoopAnimation(cardIndex, characterTexture, bgTexture);
        });
        
        // The material names "_common_common", "dummy-character" and "dummy-bg" select which
        // material of the animation receives each texture.
        SsMotionUtil.SetMaterialTexture(
            animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), 
            "_common_common",
            commonTexture);
        
        SsMotionUtil.SetMaterialTexture(
            animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), 
            "dummy-character",
            characterTexture);
                
        SsMotionUtil.SetMaterialTexture(
            animationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), 
            "dummy-bg", 
            bgTexture);
        
        // Effect roots carry their own materials, so each one also gets the common texture.
        foreach (var component in animationObject.GetComponentsInChildren<Script_SpriteStudio_RootEffect>())
        {
            SsMotionUtil.SetMaterialTexture(
                component, 
                "_common_common",
                commonTexture);
        }

        // The node map is read from the one-shot object. The labels bound here follow that object
        // until PlayLoopAnimation rebinds them.
        Dictionary<string, GameObject> nameObjectMap = SsMotionUtil.GetNameObjectMap(animationObject);
        Dictionary<string, Action> callbackDictionary = new Dictionary<string, Action>();

        callbackDictionary.Add(CallbackKeys.ShowName, () =>
        {
            BindCharacterName(nameObjectMap["name"]);
            UIUtil.TrySetActive(characterName, true);
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GetCard);

            // Only after the name appears can the player dismiss. The touch view routes taps to
            // OnTouchScreen at a layer above the pause view.
            touchScreenView = TouchScreenView.PresentTouchScreenView(this.ParentController(), OnTouchScreen, LayerDefine.LayerDepth.GameLayerL6);
            GameKit.UIUtil.TrySetActive(touchScreenView.TouchScreenObject, false);
            
            if (showCharacterPlaceholder)
            {
                // Moves the "no image" label to x = -230 and shows the silhouette in place of the
                // missing character art.
                noImagePlaceHolderLabel.transform.localPosition = new Vector3(-230, 0, 0);
                noImagePlaceHolderTexture.SetTexture(Resources.Load<Texture2D>("Textures/Common/silhouette-vocal"));
                UIUtil.TrySetActive(noImagePlaceHolderLabel, true);
                UIUtil.TrySetActive(noImagePlaceHolderTexture, true);
            }
        });

        callbackDictionary.Add(CallbackKeys.ShowEnglishName, () =>
        {
            BindCharacterEnglishName(nameObjectMap["name_romaji"]);
            UIUtil.TrySetActive(characterEnglishName, true);
        });

        callbackDictionary.Add(CallbackKeys.ShowSerif, () =>
        {
            BindCharacterSerif(nameObjectMap["serif"]);
            UIUtil.TrySetActive(characterSerif, true);
        });

        callbackDictionary.Add(CallbackKeys.ShowSpecialComment, () =>
        {
            // Plays the character's UR voice line, keyed by this object's name, on the voice
            // layer.
            AudioPlayService.SharedInstance.PlayOnce(name, userCards[cardIndex].Character.VoiceAssetCodeGachaUr, AudioPlayService.AudioLayerType.Voice, true, 1f, 0f);
            UIUtil.TrySetActive(characterSpecialComment, true);
            // Alpha is reset to 1 because FadeSpecialComment tweens it to 0 over 0.3 seconds.
            characterSpecialComment.alpha = 1f;
        });

        callbackDictionary.Add(CallbackKeys.FadeSpecialComment, () =>
        {
            TweenA.Add(characterSpecialComment.gameObject, 0.3f, 0f);
        });

        callbackDictionary.Add(CallbackKeys.Pause, () =>
        {
            // Freezes the one-shot animation until a tap reaches ResumeAnimation. This replaces
            // touchScreenView with the pause view.
            animationObject.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPause(true);
            touchScreenView = TouchScreenView.PresentTouchScreenView(this.ParentController(), ResumeAnimation, LayerDefine.LayerDepth.GameLayerL5);
            GameKit.UIUtil.TrySetActive(touchScreenView.TouchScreenObject, false);
        });

        SsMotionUtil.SetCallBack(animationObject, callbackDictionary);

        // UR cards add a front animation on a separate UI-layer view and fill in the special
        // comment, which the ShowSpecialComment event later reveals.
        if (userCards[cardIndex].RareType == Card.RareType.UR)
        {
            ssMotionView2 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab,
                LayerDefine.LayerDepth.UILayerL2);
            
            Script_SpriteStudio_Root prefab2 = scene5AnimationAsset.GetRootPrefab(PartsRootNames.AnimationFront);
            
            ssMotionView2.PlayOnce(prefab2, Vector3.zero, true, _ =>
            {
            });

            characterSpecialComment.text = userCards[cardIndex].Character.CommentGachaUr;
        }
    }

    /// <summary>
    /// Starts the looping animation on the same motion view and applies the same texture swaps as
    /// the one-shot.
    /// </summary>
    private void PlayLoopAnimation(int cardIndex, Texture2D characterTexture, Texture2D bgTexture)
    {
        Script_SpriteStudio_Root prefab = scene5AnimationAsset.GetRootPrefab(PartsRootNames.Animation);
        string animationName = string.Format(AnimationNames.LoopRareTypeFormat, userCards[cardIndex].RareTypeId);

        loopAnimationObject = ssMotionView1.PlayLoop(prefab, animationName, Vector3.zero);
        
        SsMotionUtil.SetMaterialTexture(
            loopAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), 
            "_common_common",
            commonTexture);

        SsMotionUtil.SetMaterialTexture(
            loopAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), 
            "dummy-character",
            characterTexture);
        
        SsMotionUtil.SetMaterialTexture(
            loopAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>(), 
            "dummy-bg", 
            bgTexture);
        
        foreach (var component in loopAnimationObject.GetComponentsInChildren<Script_SpriteStudio_RootEffect>())
        {
            SsMotionUtil.SetMaterialTexture(
                component, 
                "_common_common",
                commonTexture);
        }

        // After one frame, the labels are rebound to the loop object's nodes before the one-shot
        // object they followed is destroyed.
        StartCoroutine(DelayOneFrame(() =>
        {
            Dictionary<string, GameObject> nameObjectMap = SsMotionUtil.GetNameObjectMap(loopAnimationObject);
            BindCharacterName(nameObjectMap["name"]);
            BindCharacterEnglishName(nameObjectMap["name_romaji"]);
            BindCharacterSerif(nameObjectMap["serif"]);

            if (animationObject != null)
            {
                Destroy(animationObject);
                animationObject = null;
            }
        }));
    }

    /// <summary>
    /// Resumes only when a touch view is open, so a second tap after it closes does nothing.
    /// </summary>
    private void ResumeAnimation()
    {
        if (touchScreenView != null)
        {
            touchScreenView.Close();
            touchScreenView = null;
            animationObject.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPause(false);
        }
    }

    /// <summary>
    /// The null check makes dismissal happen once. completion runs right away, while the view,
    /// binder and tween teardown waits one frame.
    /// </summary>
    private void OnTouchScreen()
    {
        if (touchScreenView != null)
        {
            touchScreenView.Close();
            touchScreenView = null;
            StartCoroutine(DelayOneFrame(() =>
            {
                if (animationObject != null)
                {
                    Destroy(animationObject);
                    animationObject = null;
                }

                if (ssMotionView1 != null)
                {
                    ssMotionView1.Close();
                    ssMotionView1 = null;
                }

                if (ssMotionView2 != null)
                {
                    ssMotionView2.Close();
                    ssMotionView2 = null;
                }

                // Unbinding stops the labels from following animation nodes that are being closed.
                if (characterName.gameObject.GetComponent<TransformBinder>() != null)
                {
                    characterName.gameObject.GetComponent<TransformBinder>().UnBind();
                }

                if (characterEnglishName.gameObject.GetComponent<TransformBinder>() != null)
                {
                    characterEnglishName.gameObject.GetComponent<TransformBinder>().UnBind();
                }

                if (characterSerif.gameObject.GetComponent<TransformBinder>() != null)
                {
                    characterSerif.gameObject.GetComponent<TransformBinder>().UnBind();
                }

                // Removes any running fade so it cannot act on the comment after it is hidden.
                if (characterSpecialComment.gameObject.GetComponent<TweenA>() != null)
                {
                    Destroy(characterSpecialComment.gameObject.GetComponent<TweenA>());
                }
                
                UIUtil.TrySetActive(characterName, false);
                UIUtil.TrySetActive(characterEnglishName, false);
                UIUtil.TrySetActive(characterSerif, false);
                UIUtil.TrySetActive(characterSpecialComment, false);
                UIUtil.TrySetActive(noImagePlaceHolderTexture, false);
            }));

            completion();
        }
    }

    private IEnumerator DelayOneFrame(Action callback)
    {
        yield return null;
        callback();
    }
}
