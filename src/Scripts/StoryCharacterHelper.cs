/*
 * Runs the Live2D characters of a story scene: loading them, placing them, playing motions, moving
 * their mouths with text and voice, and passing touches on a separate tap layer to per-character
 * callbacks. Initialize collects every character named in any paragraph's positions and opens a
 * Live2D view. Once the service is ready, it opens the tap view with tapping disabled and calls
 * the completion. Lip sync stays on while the paragraph flag or the voice flag is set, and Update
 * clears the voice flag when the voice layer goes silent. SetCharaPositions counts finished moves
 * and calls its completion once every character has reported.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class StoryCharacterHelper : MonoBehaviour
{
    [SerializeField]
    private LayerDefine.LayerDepth live2DViewLayerDepthType = LayerDefine.LayerDepth.SecondGameLayerL1;

    [SerializeField]
    private LayerDefine.LayerDepth tapViewLayerDepthType = LayerDefine.LayerDepth.SecondUILayerL1;

    public delegate void TapCharacterDelegate(string characterKey, L2DHitArea.HitAreaType hitAreaType);
    /// <summary>
    /// The hit area is nullable for press and drag because those are forwarded for every character,
    /// including ones that were not hit.
    /// </summary>
    public delegate void PressCharacterDelegate(string characterKey, Vector2 worldPosition, bool state, L2DHitArea.HitAreaType? hitAreaType);
    public delegate void DragCharacterDelegate(string characterKey, Vector2 worldPosition, Vector2 delta, L2DHitArea.HitAreaType? hitAreaType);

    /// <summary>
    /// Holds only characters that appear in at least one paragraph's CharaPositions and also exist
    /// in the given assets. Every per-character loop runs over these keys.
    /// </summary>
    private Dictionary<string, Asset> characterAssets;

    private Live2DView live2DView;

    private PlainView tapView;

    public TapCharacterDelegate OnTap;

    public PressCharacterDelegate OnPress;

    public DragCharacterDelegate OnDrag;

    /// <summary>
    /// Counts the characters whose move has finished during the current SetCharaPositions call.
    /// </summary>
    private int charaPositionCompleteCount;

    private Action setCharaPositionCompletion;

    private DebugInfoView debugInfoView;

    /// <summary>
    /// Set while the current paragraph's named speaker is lip syncing.
    /// </summary>
    private bool paragraphLipSyncing;

    /// <summary>
    /// Set while a voice clip for a named speaker is playing. Update clears it.
    /// </summary>
    private bool voiceLipSyncing;

    /// <summary>
    /// Holds the asset code of the last sound started, so it can be stopped or checked; it is null
    /// when none is tracked.
    /// </summary>
    private string currentSoundAssetCode;

    public void Initialize(Story story, Dictionary<string, Asset> assets, Action completion)
    {
        this.characterAssets = this.CreateCharacterAssets(story, assets);

        // Any earlier view is closed before a new one opens, so Initialize can be called again.
        if (this.live2DView != null)
        {
            this.live2DView.Close();
        }
        this.live2DView = this.ParentController().AddView<Live2DView>(Live2DView.Prefab, this.live2DViewLayerDepthType);

        // The old tap view is closed here, but the field is reassigned only inside the ready
        // callback below.
        if (this.tapView != null)
        {
            this.tapView.Close();
        }
        // The main motions asset must be in assets, or the indexer throws KeyNotFoundException.
        // The tap view is created whatever _result reports.
        this.live2DView.Live2DService.Ready(this.characterAssets, assets[PreloadAssetCodeMap.GetAssetCode(PreloadAssetCodeMap.AssetName.Live2DMainmotions)], (bool _result) => {
            this.tapView = this.ParentController().AddView<PlainView>(PlainView.Prefab, this.tapViewLayerDepthType);
            var listener = ComponentUtil.GetComponent<TouchEventListener>(this.tapView.Layer.gameObject);
            // Touch positions are converted from the tap layer's local space to world space before
            // hit testing.
            listener.onClick += (GameObject _go, Vector2 _position) => this.OnTapCharacter(PositionUtil.ConvertPositionLocalToWorld(_position, this.tapView.Layer.gameObject));
            listener.onPress += (GameObject _go, Vector2 _position, bool _state) => this.OnPressCharacter(PositionUtil.ConvertPositionLocalToWorld(_position, this.tapView.Layer.gameObject), _state);
            listener.onDrag += (GameObject _go, Vector2 _position, Vector2 _delta) => this.OnDragCharacter(PositionUtil.ConvertPositionLocalToWorld(_position, this.tapView.Layer.gameObject), _delta);

            // Tapping starts disabled, and callers turn it on with SetEnableTap.
            this.SetEnableTap(false);
            completion();
        });
    }

    private void Update()
    {
        // The voice layer is polled every frame, so voice lip sync ends once playback stops.
        if (this.voiceLipSyncing)
        {
            if (!GameKit.Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice))
            {
                this.EndVoice();
            }
        }
    }

    private Dictionary<string, Asset> CreateCharacterAssets(Story story, Dictionary<string, Asset> assets)
    {
        StoryDebugHelper.CheckCharacterAssets(story, assets);

        Dictionary<string, Asset> dictionary = new Dictionary<string, Asset>();
        foreach (StoryParagraph paragraph in story.Paragraphs)
        {
            if (paragraph.CharaPositions != null)
            {
                foreach (KeyValuePair<string, StoryCharaPosition> pair in paragraph.CharaPositions)
                {
                    // A character is added only once, even if many paragraphs position it. A name
                    // with no asset is logged and skipped, so that character is never shown.
                    if (!dictionary.ContainsKey(pair.Key))
                    {
                        if (assets.ContainsKey(pair.Key))
                        {
                            dictionary.Add(pair.Key, assets[pair.Key]);
                        }
                        else
                        {
                            LogUtil.LogError(string.Format("character asset is not found. {0}", pair.Key));
                        }
                    }
                }
            }
        }
        return dictionary;
    }

    public void ShowCharacters()
    {
        if (this.live2DView == null)
        {
            return;
        }

        foreach (KeyValuePair<string, Asset> pair in this.characterAssets)
        {
            // Every character starts off-screen on the left in its idle motion until
            // SetCharaPositions places it.
            this.live2DView.Live2DService.Show(pair.Key, StoryConstants.X.LeftOffScreen);
            this.live2DView.Live2DService.Motion(pair.Key, Live2DService.Constants.IdleMotionName, null);
        }
        // In debug builds the debug view is created once and then reused by updateDebugInfo.
        if (Debug.isDebugBuild && (debugInfoView == null))
        {
            debugInfoView = this.ParentController().AddView<DebugInfoView>(DebugInfoView.Prefab, LayerDefine.LayerDepth.ModalLayerL5);
        }
    }

    public void SetCharaPositions(Dictionary<string, StoryCharaPosition> charaPositions, Action completion)
    {
        if (this.live2DView == null)
        {
            return;
        }

        // The counter and the completion are reset on each call. If live2DView is null, the early
        // return above means this completion is never called.
        this.charaPositionCompleteCount = 0;
        this.setCharaPositionCompletion = completion;
        this.live2DView.Live2DService.StopMove();
        // When there is nothing to move, the completion runs immediately.
        if (charaPositions == null || this.characterAssets.Count == 0)
        {
            completion();
        }
        else
        {
            foreach (KeyValuePair<string, Asset> pair in this.characterAssets)
            {
                StoryCharaPosition position;
                // Characters with a position move there and get effect motion. Characters without
                // one go off-screen left with effect motion turned off.
                if (charaPositions.TryGetValue(pair.Key, out position))
                {
                    LogUtil.DebugLog("chara key : " + pair.Key + " / position tween : " + position.Tween);
                    if (!string.IsNullOrEmpty(position.Tween))
                    {
                        switch (position.Tween)
                        {
                            // Only "li" animates. Every other tween, and an empty one, jumps
                            // straight to the target.
                            case "li":
                                this.beginMoveCharaPositions(pair.Key, position.X, true);
                                break;
                            case "lo":
                            case "ri":
                            case "ro":
                            default:
                                this.beginMoveCharaPositions(pair.Key, position.X, false);
                                break;
                        }
                    }
                    else
                    {
                        this.beginMoveCharaPositions(pair.Key, position.X, false);
                    }
                    this.live2DView.Live2DService.SetEffectMotion(pair.Key, true);
                }
                else
                {
                    this.beginMoveCharaPositions(pair.Key, StoryConstants.X.LeftOffScreen, false);
                    this.live2DView.Live2DService.SetEffectMotion(pair.Key, false);
                }
            }
        }
    }

    /// <summary>
    /// An animated move reports completion from the service callback, and an instant move reports
    /// at once. Each character reports exactly once. For example, with three characters of which
    /// one is animated, the two instant moves bring the count to 2, and the completion fires when
    /// the animated move ends and the count reaches 3.
    /// </summary>
    private void beginMoveCharaPositions(string key, float x, bool animation)
    {
        if (this.live2DView == null)
        {
            return;
        }

        if (animation)
        {
            this.live2DView.Live2DService.Move(key, x, (_key) => {
                // Visibility is decided from the final position after the move.
                this.live2DView.Live2DService.SetActive(_key, this.isOnScreen(_key));
                this.endMoveCharaPositions();
            });
            return;
        }

        this.live2DView.Live2DService.SetPosition(key, x);
        this.live2DView.Live2DService.SetActive(key, this.isOnScreen(key));
        this.endMoveCharaPositions();
    }

    private void endMoveCharaPositions()
    {
        this.charaPositionCompleteCount++;

        // The completion is cleared after it fires, so any later count increase does not call it
        // again.
        if (this.characterAssets.Count <= this.charaPositionCompleteCount && this.setCharaPositionCompletion != null)
        {
            this.setCharaPositionCompletion();
            this.setCharaPositionCompletion = null;
        }
    }

    private bool isOnScreen(string key)
    {
        if (this.live2DView == null)
        {
            return false;
        }

        bool isOnScreen = false;
        Vector2 position = this.live2DView.Live2DService.GetPosition(key);
        // The bounds are strict, so a character exactly at LeftOffScreen counts as off-screen and
        // is deactivated.
        if (StoryConstants.X.LeftOffScreen < position.x && position.x < StoryConstants.X.RightOffScressn)
        {
            isOnScreen = true;
        }

        return isOnScreen;
    }

    public void SetMotion(Dictionary<string, StoryCharaMotion> charaMotions)
    {
        if (this.live2DView == null)
        {
            return;
        }

        StoryDebugHelper.CheckCharacterMotions(charaMotions, this.live2DView.Live2DService);

        if (charaMotions != null)
        {
            foreach (KeyValuePair<string, StoryCharaMotion> pair in charaMotions)
            {
                // Entries with an empty main motion are skipped, so a sub motion alone is never
                // played.
                if (!string.IsNullOrEmpty(pair.Value.MainMotion))
                {
                    this.live2DView.Live2DService.Motion(pair.Key, pair.Value.MainMotion, pair.Value.SubMotion);
                }
            }
        }

        if (Debug.isDebugBuild)
        {
            // updateDebugInfo needs debugInfoView, which ShowCharacters creates in debug builds.
            this.updateDebugInfo(charaMotions);
        }
    }

    public bool IsPlayingMotion(string key)
    {
        if (this.live2DView == null)
        {
            return false;
        }

        return this.live2DView.Live2DService.IsPlayingMotion(key);
    }

    /// <summary>
    /// Resets state for each paragraph: it stops the tracked sound, clears both lip sync flags and
    /// closes every mouth.
    /// </summary>
    public void InitializeParagraph()
    {
        if (this.currentSoundAssetCode != null)
        {
            GameKit.Service<AudioPlayService>.SharedInstance.Stop(this.currentSoundAssetCode);
            this.currentSoundAssetCode = null;
        }

        this.paragraphLipSyncing = false;
        this.voiceLipSyncing = false;
        this.StopLipSync();
    }

    public void StartParagraph(StoryMessage message)
    {
        // Lip sync starts only when the message names a speaker, and that name is passed to
        // AutoSpeak as the character key.
        if (!string.IsNullOrEmpty(message.Name))
        {
            this.paragraphLipSyncing = true;
            this.StartLipSync(message.Name);
        }
    }

    public void EndParagraph()
    {
        this.paragraphLipSyncing = false;

        // The mouths keep moving if a voice clip is still playing.
        if (!this.IsLipSyncing())
        {
            this.StopLipSync();
        }
    }

    private void StartLipSync(string speakerName)
    {
        if (this.live2DView == null)
        {
            return;
        }

        this.live2DView.Live2DService.AutoSpeak(speakerName, true);
    }

    private void StopLipSync()
    {
        if (this.live2DView == null)
        {
            return;
        }

        // Stops lip sync on every character, not only the speaker.
        foreach (string key in this.characterAssets.Keys)
        {
            this.live2DView.Live2DService.AutoSpeak(key, false);
        }
    }

    private bool IsLipSyncing()
    {
        return this.paragraphLipSyncing || this.voiceLipSyncing;
    }

    public void StartSound(StoryMessage storyMessage)
    {
        if (storyMessage.Sound != null)
        {
            this.currentSoundAssetCode = storyMessage.Sound;
            AudioPlayService.AudioLayerType audioLayer = this.GetAudioLayer(storyMessage.Sound);
            // The layer comes from the asset code prefix, and this object's name is passed as the
            // owner of the playback.
            GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(this.name, storyMessage.Sound, audioLayer, true, 1.0f, 0.5f);

            // Voice lip sync applies only to a named speaker on the Voice layer. Update ends it
            // when that layer stops.
            if (!string.IsNullOrEmpty(storyMessage.Name) && audioLayer == AudioPlayService.AudioLayerType.Voice)
            {
                this.voiceLipSyncing = true;
            }

            // A missing asset is reported only after playback has been attempted.
            if (!SingletonInstance<AudioAssetStore>.SharedInstance.ContainsAssetCode(storyMessage.Sound))
            {
                StoryDebugHelper.SoundAssetNotFound(storyMessage.Sound);
            }
        }
    }

    public bool IsSoundPlaying()
    {
        if (this.currentSoundAssetCode == null)
        {
            return false;
        }
        
        return GameKit.Service<AudioPlayService>.SharedInstance.IsPlaying(this.GetAudioLayer(this.currentSoundAssetCode), this.currentSoundAssetCode, false);
    }

    private AudioPlayService.AudioLayerType GetAudioLayer(string assetCode)
    {
        // The first two characters choose the layer: "vo" selects Voice and anything else selects
        // SE. For example, "vo_001" gives Voice and "bgm01" gives SE. Substring throws for codes
        // shorter than two characters.
        switch (assetCode.Substring(0, 2))
        {
            case "vo":
                return AudioPlayService.AudioLayerType.Voice;
            case "se":
                return AudioPlayService.AudioLayerType.SE;
        }

        return AudioPlayService.AudioLayerType.SE;
    }

    private void EndVoice()
    {
        this.voiceLipSyncing = false;

        if (!this.IsLipSyncing())
        {
            this.StopLipSync();
        }
    }

    private void OnTapCharacter(Vector2 worldPosition)
    {
        if (this.live2DView == null)
        {
            return;
        }

        if (this.OnTap == null)
        {
            return;
        }

        // Every character is hit tested, and OnTap fires for each character whose hit area was
        // hit, so overlapping characters can each fire.
        foreach (KeyValuePair<string, Asset> pair in this.characterAssets)
        {
            var hitAreaType = this.live2DView.Live2DService.Tap(pair.Key, worldPosition);
            if (hitAreaType != null && this.OnTap != null)
            {
                this.OnTap(pair.Key, hitAreaType.Value);
            }
        }
    }

    private void OnPressCharacter(Vector2 worldPosition, bool state)
    {
        if (this.live2DView == null)
        {
            return;
        }

        if (this.OnPress == null)
        {
            return;
        }

        // Press events are forwarded for every character, with a null hit area for characters that
        // were missed.
        foreach (KeyValuePair<string, Asset> pair in this.characterAssets)
        {
            var hitAreaType = this.live2DView.Live2DService.Tap(pair.Key, worldPosition);
            if (this.OnPress != null)
            {
                this.OnPress(pair.Key, worldPosition, state, hitAreaType);
            }
        }
    }

    private void OnDragCharacter(Vector2 worldPosition, Vector2 delta)
    {
        if (this.live2DView == null)
        {
            return;
        }

        if (this.OnDrag == null)
        {
            return;
        }

        foreach (KeyValuePair<string, Asset> pair in this.characterAssets)
        {
            var hitAreaType = this.live2DView.Live2DService.Tap(pair.Key, worldPosition);
            if (this.OnDrag != null)
            {
                this.OnDrag(pair.Key, worldPosition, delta, hitAreaType);
            }
        }
    }

    /// <summary>
    /// tapView exists only after the Live2D ready callback in Initialize, so this must not be
    /// called before then.
    /// </summary>
    public void SetEnableTap(bool value)
    {
        this.tapView.Layer.gameObject.SetActive(value);
    }

    /// <summary>
    /// Builds one line per character: its key, then the main motion and the sub motion when set,
    /// joined with " - ".
    /// </summary>
    private void updateDebugInfo(Dictionary<string, StoryCharaMotion> charaMotions) {
        string msg = string.Empty;
        if (charaMotions != null) {
            foreach (KeyValuePair<string, StoryCharaMotion> pair in charaMotions) {
                if (!string.IsNullOrEmpty(msg)) {
                    msg += "\n";
                }
                msg += pair.Key;
                if (!string.IsNullOrEmpty(pair.Value.MainMotion)) {
                    msg += " - " + pair.Value.MainMotion;
                }
                if (!string.IsNullOrEmpty(pair.Value.SubMotion)) {
                    msg += " - " + pair.Value.SubMotion;
                }
            }
        }
        debugInfoView.UpdateLable(msg);
    }
}
