/*
 * Builds and drives the stage scene for the extra live game, in which up to five character slots
 * light up as cards appear. Initialize adds five layered views to the parent controller, places
 * one paused open-stage effect per card and starts the looping flash and spotlight, then preloads
 * each card's mini character and calls back when ready. ShowSdCharacter and ShowMissEffect are
 * called per slot number, from 1 upward, during play. PlayResultMotions and ShowConfettiEffect
 * close the scene. appearedCharacterIds records the cards shown so far, and drives the combo
 * sound, motion syncing and the result motions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LiveExtraGameStage : MonoBehaviour
{
    /// <summary>
    /// Slot positions are Base + Diff * (characterNumber - 1). For example, slot 3 gives x = -372 +
    /// 186 * 2 = 0. The effect tables below use the same scheme with their own offsets.
    /// </summary>
    private static readonly Vector3 CharacterPositionBase = new Vector3(-372, -112.3f, 0);
    private static readonly Vector3 CharacterPositionDiff = new Vector3(186, 0, 0);
    private static readonly Vector3 CharacterScale = new Vector3(0.8f, 0.8f, 0.8f);

    private static readonly Vector3 OpenStageAnimationPositionBase = new Vector3(-377, -242, 0);
    private static readonly Vector3 OpenStageAnimationPositionDiff = new Vector3(188.5f, 0, 0);

    private static readonly Vector3 MissAnimationPositionBase = new Vector3(-377, -202, 0);
    private static readonly Vector3 MissAnimationPositionDiff = new Vector3(188.5f, 0, 0);

    private static readonly Vector3 CharacterSpotLightAnimationPositionBase = new Vector3(-372, -30, 0);
    private static readonly Vector3 CharacterSpotLightAnimationPositionDiff = new Vector3(186, 0, 0);

    /// <summary>
    /// One animation name per slot, indexed by characterNumber - 1. Any slot number above 5
    /// therefore throws in ShowOpenStageEffect.
    /// </summary>
    private static readonly List<string> OpenStageAnimationNames = new List<string>()
    {
        "stage_LR1",
        "stage_LR2",
        "stage_LR3",
        "stage_LR4",
        "stage_LR5",
    };

    [SerializeField]
    private ScreenEffect confettiEffectPrefab;
    [SerializeField]
    private GameObject confettiEffectBase;

    private MiniCharacterView characterView;
    private List<UserCard> userCards;
    private Dictionary<string, Asset> assetDictionary;

    private SsMotionView stageEffectView;
    private SsMotionView flashEffectView;
    private SsMotionView characterSpotLightEffectView;
    private SsMotionView spotLightEffectView;

    private List<Script_SpriteStudio_Root> openStageAnimations;

    private SsAnimationAsset liveExtraGameAnimationAsset;

    /// <summary>
    /// Card ids in the order ShowSdCharacter received them. Index 0 is the reference for syncing
    /// later motions.
    /// </summary>
    private List<int> appearedCharacterIds;

    private static class PartsRootNames
    {
        public static readonly string FlashAnimation = "fx_flash";
        public static readonly string OpenStageAnimation = "parts_stage";
        public static readonly string SpotLightAnimation = "fx_spotlite";
        public static readonly string CharacterSpotLightAnimation = "fx_chara_spotlite";

        public static readonly string PartsEffect = "parts_effect";
    }

    /// <summary>
    /// userCards must be in slot order, since the open-stage effects are created for slots 1..Count
    /// in list order. completion runs only after the character assets finish loading.
    /// </summary>
    public void Initialize
    (
        List<UserCard> userCards, 
        Dictionary<string, Asset> assetDictionary, 
        SsAnimationAsset liveExtraGameAnimationAsset, 
        Action completion
    )
    {
        this.userCards = userCards;
        this.assetDictionary = assetDictionary;
        this.liveExtraGameAnimationAsset = liveExtraGameAnimationAsset;
        this.appearedCharacterIds = new List<int>();

        // The five views are added at different background layer depths: flash L3, stage L4,
        // character spotlight L6, characters L7, overhead spotlight L10. The depth each view gets
        // is what keeps these layers in their intended stacking order.
        flashEffectView = this.ParentController().AddView<SsMotionView>(
            SsMotionView.Prefab,
            LayerDefine.LayerDepth.BackGroundLayerL3);

        stageEffectView = this.ParentController().AddView<SsMotionView>(
            SsMotionView.Prefab,
            LayerDefine.LayerDepth.BackGroundLayerL4);

        characterSpotLightEffectView = this.ParentController().AddView<SsMotionView>(
            SsMotionView.Prefab,
            LayerDefine.LayerDepth.BackGroundLayerL6);

        characterView = this.ParentController().AddView<MiniCharacterView>(
            MiniCharacterView.Prefab,
            LayerDefine.LayerDepth.BackGroundLayerL7);

        spotLightEffectView = this.ParentController().AddView<SsMotionView>(
            SsMotionView.Prefab,
            LayerDefine.LayerDepth.BackGroundLayerL10);

        openStageAnimations = new List<Script_SpriteStudio_Root>();
        // Adding in slot order keeps openStageAnimations[i] matched to slot i + 1, which
        // PlayOpenStageEffect relies on.
        for (var i = 1; i <= userCards.Count; i++)
        {
            ShowOpenStageEffect(i);
        }

        ShowAnimations();

        // Mini character assets are keyed by card id string, the same key Show, Hide and PlayLoop
        // use later. A duplicate CardId makes Dictionary.Add throw. A MiniCharacterAssetCode
        // missing from assetDictionary throws KeyNotFoundException.
        var cardAssetDictionary = new Dictionary<string, Asset>();
        foreach (var userCard in userCards)
        {
            cardAssetDictionary.Add(userCard.CardId.ToString(), assetDictionary[userCard.MiniCharacterAssetCode]);
        }

        characterView.SsMotionManager.Ready(cardAssetDictionary, () =>
        {
            completion();
        });
    }

    /// <summary>
    /// Shows a preloaded card at its slot and makes it jump. completion is passed as Jump's first
    /// callback, and the idle loop is started through the second. The id is recorded before
    /// anything else, so the combo sound and PlayStageMotion see the new count.
    /// </summary>
    public void ShowSdCharacter(int cardId, int characterNumber, Action completion)
    {
        appearedCharacterIds.Add(cardId);

        characterView.SsMotionManager.Show(
            cardId.ToString(),
            CalcPosition(characterNumber),
            CharacterScale);

        var baseObject = characterView.SsMotionManager.GetBaseObject(cardId.ToString());

        // AddMissingComponent reuses an existing control if this card was shown before.
        var positionControl = NGUITools.AddMissingComponent<LiveExtraGameCharacterPositionControl>(baseObject);
        positionControl.Initialize(characterView, cardId.ToString());
        positionControl.Jump(() =>
        {
            completion();
        }, () => 
        {
            PlayStageMotion(cardId);
        });

        PlayOpenStageEffect(characterNumber);
        PlayCharacterSpotLightEffect(characterNumber);

        // The combo sound follows the number of characters shown so far: the third appearance
        // plays Combo3. From the sixth on, no combo sound plays.
        switch (appearedCharacterIds.Count)
        {
            case 1:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LiveExtraGameCombo1);
                break;
            case 2:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LiveExtraGameCombo2);
                break;
            case 3:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LiveExtraGameCombo3);
                break;
            case 4:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LiveExtraGameCombo4);
                break;
            case 5:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LiveExtraGameCombo5);
                break;
            default:
                break;
        }

        // Plays the skill voice of only the first card whose id matches, with a 0.1 s delay and
        // without stopping other voices.
        foreach (var userCard in userCards)
        {
            if (userCard.CardId == cardId)
            {
                GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(
                    userCard.CardId.ToString(),
                    userCard.SkillVoiceAssetCode,
                    AudioPlayService.AudioLayerType.Voice, 
                    stopPreviousAudio: false,
                    volume: 1f,
                    delay: 0.1f);
                break;
            }
        }
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.CheerShort);
    }

    /// <summary>
    /// Hides every card given to Initialize, whether or not it was shown.
    /// </summary>
    public void HideSdCharacters()
    {
        foreach (var userCard in userCards)
        {
            characterView.SsMotionManager.Hide(userCard.CardId.ToString());
        }
    }

    private Vector3 CalcPosition(int characterNumber)
    {
        return CharacterPositionBase + (CharacterPositionDiff * (characterNumber - 1));
    }

    /// <summary>
    /// Plays the slot's open-stage and spotlight effects like a hit does, plus the miss effect. No
    /// character is added, so appearedCharacterIds is unchanged.
    /// </summary>
    public void ShowMissEffect(int characterNumber)
    {
        PlayOpenStageEffect(characterNumber);
        PlayCharacterSpotLightEffect(characterNumber);
        PlayMissEffect(characterNumber);
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LiveExtraGameMiss);
    }

    private void PlayStageMotion(int cardId)
    {
        // The frame is read from the first appeared card's SpriteStudio root. The new card's Wait
        // loop starts from that frame, so all idle motions move in step. The first card itself
        // starts at frame 0.
        if (appearedCharacterIds.Count >= 2)
        {
            /* 一人目のアニメーションフレームに合わせて、
               同じアニメーションを再生するようにしておく。
            */
            var baseObject = characterView.SsMotionManager.GetBaseObject(appearedCharacterIds[0].ToString());
            var frameNoNow = baseObject.GetComponentInChildren<Script_SpriteStudio_Root>().FrameNoNow;

            characterView.PlayLoop(cardId.ToString(), MiniCharacterView.MotionType.Wait, 1, frameNoNow);
        }
        else
        {
            characterView.PlayLoop(cardId.ToString(), MiniCharacterView.MotionType.Wait, 1, 0);
        }
    }

    /// <summary>
    /// Every appeared card plays its Perf motion once, with the appearance count (at least 1)
    /// passed as the third argument.
    /// </summary>
    public void PlayResultMotions()
    {
        var scaling = Math.Max(appearedCharacterIds.Count, 1);

        foreach (var cardId in appearedCharacterIds)
        {
            characterView.PlayOnce(
                cardId.ToString(),
                MiniCharacterView.MotionType.Perf,
                scaling,
                _ => { });
        }

        // 応急処置として、一人目だけ鳴らす。
        var userCard = userCards[0];
        var voiceAssetCode = string.Empty;

        // NOTE: とりあえず出場者がいる -> 成功判定　にしておく。
        if (appearedCharacterIds.Count > 0)
        {
            voiceAssetCode = userCard.WinVoiceAssetCode;
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.CheerLoop, 1.0f, isLoop: true);
        }
        else
        {
            voiceAssetCode = userCard.LoseVoiceAssetCode;
        }

        if (!string.IsNullOrEmpty(voiceAssetCode))
        {
            GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(
                userCard.CardId.ToString(),
                voiceAssetCode,
                AudioPlayService.AudioLayerType.Voice,
                stopPreviousAudio: false,
                volume: 1f,
                delay: 0f);
        }
    }

    /// <summary>
    /// Creates the slot's open-stage animation, keeps its root in openStageAnimations, and
    /// registers a frame-0 callback that calls AnimationStop. The effect stays stopped until
    /// PlayOpenStageEffect calls AnimationPlay on that stored root. Slot 3 sits at x = -377 + 188.5
    /// * 2 = 0.
    /// </summary>
    private void ShowOpenStageEffect(int characterNumber)
    {
        var index = characterNumber - 1;
        var position = OpenStageAnimationPositionBase + (OpenStageAnimationPositionDiff * index);
        var prefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.OpenStageAnimation);
        var go = stageEffectView.PlayOnce(prefab, OpenStageAnimationNames[index], position, false, _go => { });
        var partsRoot = go.GetComponentInChildren<Script_SpriteStudio_Root>(true);
        openStageAnimations.Add(partsRoot);

        go.AddComponent<SsMotionFrameCallBack>()
          .Initialize(0, () => { partsRoot.AnimationStop(); }, partsRoot);
    }

    /// <summary>
    /// characterNumber must be between 1 and userCards.Count, the range Initialize filled.
    /// </summary>
    private void PlayOpenStageEffect(int characterNumber)
    {
        var index = characterNumber - 1;

        openStageAnimations[index].AnimationPlay();
    }

    /// <summary>
    /// Starts a new looping spotlight each time it is called, at -372 + 186 * (characterNumber - 1)
    /// on x.
    /// </summary>
    private void PlayCharacterSpotLightEffect(int characterNumber)
    {
        var index = characterNumber - 1;
        var position = CharacterSpotLightAnimationPositionBase + (CharacterSpotLightAnimationPositionDiff * index);
        var prefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.CharacterSpotLightAnimation);
        var go = characterSpotLightEffectView.PlayOnce(prefab, position, loop: true, action: _go => { });
    }

    /// <summary>
    /// Uses the open-stage position table, not the miss table, and plays in the character spotlight
    /// view.
    /// </summary>
    private void PlayMissEffect(int characterNumber)
    {
        var index = characterNumber - 1;
        var position = OpenStageAnimationPositionBase + (OpenStageAnimationPositionDiff * index);
        var prefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.PartsEffect);
        var go = characterSpotLightEffectView.PlayOnce(prefab, position, loop: true, action: _go => { });
    }

    private void ShowAnimations()
    {
        var flashPrefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.FlashAnimation);
        flashEffectView.PlayLoop(flashPrefab, Vector3.zero);

        var spotLightPrefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.SpotLightAnimation);
        spotLightEffectView.PlayLoop(spotLightPrefab, Vector3.zero);
    }

    /// <summary>
    /// The confetti is instantiated under this object, moved under confettiEffectBase, and given
    /// camera depth 10 for both arguments. Each call adds another instance.
    /// </summary>
    public void ShowConfettiEffect()
    {
        var confettiEffect = GameKit.GameObjectUtil.CreateGameObject(confettiEffectPrefab.gameObject, gameObject)
                                        .GetComponent<ScreenEffect>();
        confettiEffect.UpdateCameraDepth(10, 10);
        GameKit.GameObjectUtil.BelongToParentGameObject(confettiEffect.gameObject, confettiEffectBase);
    }
}
