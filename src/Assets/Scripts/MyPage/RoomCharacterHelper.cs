/*
 * Drives one Live2D room character. Load indexes the settings' voices by asset code, closes any
 * earlier view, creates a Live2DView and readies the costume; only in that ready callback does it
 * set IsLoaded and create a disabled tap view. Until IsLoaded is true, most public methods return
 * without acting. Show, Move and the motion calls animate the costume, while Talk, taps and the
 * optional no-touch timer pick a Voice, update the labels and play audio under this instance's id.
 * Update switches auto-speak on and off to follow that audio.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RoomCharacterHelper : MonoBehaviour
{
  public class Settings
  {
    public Character Character;

    public Costume Costume;

    public List<Voice> Voices;
  }

  /// <summary>
  /// Seconds without a tap before the no-touch voice plays; with the 0.1 s interval set in
  /// EnableNoTouchVoice, that takes 150 callbacks.
  /// </summary>
  private static readonly float noTouchTimeThreshold = 15.0f;

  [SerializeField]
  private LayerDefine.LayerDepth characterLayerDepth = LayerDefine.LayerDepth.BackGroundLayerL2;

  [SerializeField]
  private LayerDefine.LayerDepth tapLayerDepth = LayerDefine.LayerDepth.GameLayerL1;

  [SerializeField]
  private Transform characterPosition = null;

  [SerializeField]
  private UILabel characterName = null;

  [SerializeField]
  private UILabel characterMessage = null;

  private Settings settings = null;

  private Character character = null;

  private Costume costume = null;

  private Dictionary<string, Voice> voiceMap = null;

  private Dictionary<string, Asset> assetDictionary = null;

  /// <summary>
  /// Code of the last voice started by PlayVoice; IsPlayingVoice and Update use it to query the
  /// audio state.
  /// </summary>
  private string latestPlayVoiceAssetCode = null;

  private bool isLatestPlayVoiceLipSync = false;

  private Live2DView live2DView = null;

  private Live2DTapView tapView = null;

  private CallBackPerInterval noTouchCallBackPerInterval = null;

  /// <summary>
  /// Seconds accumulated since the last tap; the no-touch callback advances it, and taps and
  /// EnableNoTouchVoice reset it.
  /// </summary>
  private float elapsedTimeLastTap = 0.0f;

  private string instanceId = "RoomCharacterHelper";

  public Settings RoomCharacterSettings
  {
    get { return settings; }
  }

  public Dictionary<string, Asset> AssetDictionary
  {
    get { return assetDictionary; }
  }

  public Live2DView Live2DView
  {
    get { return live2DView; }
  }

  public Live2DTapView Live2DTapView
  {
    get { return tapView; }
  }

  public bool IsLoaded { get; private set; }

  public bool IsAutoSpeaking { get; private set; }

  private void Awake()
  {
    // The GUID suffix gives each helper its own id for PlayOnce and Stop, so two helpers on one
    // screen do not share it.
    instanceId = string.Format("{0}-{1}", name, System.Guid.NewGuid().ToString());
  }

  private void Update()
  {
    if (!IsLoaded)
    {
      return;
    }
    // Auto-speak follows the latest voice. A voice started without lip sync forces it off, and a
    // lip-synced one keeps it on while the audio plays. Once playback ends it is turned off.
    // IsAutoSpeaking keeps the service from being called on every frame.
    if (latestPlayVoiceAssetCode != null && !isLatestPlayVoiceLipSync)
    {
      if (IsAutoSpeaking)
      {
        live2DView.Live2DService.AutoSpeak(costume.CostumeAssetCode, false);
        IsAutoSpeaking = false;
      }
    }
    else if (IsPlayingVoice())
    {
      if (!IsAutoSpeaking)
      {
        live2DView.Live2DService.AutoSpeak(costume.CostumeAssetCode, true);
        IsAutoSpeaking = true;
      }
    }
    else if (IsAutoSpeaking)
    {
      live2DView.Live2DService.AutoSpeak(costume.CostumeAssetCode, false);
      IsAutoSpeaking = false;
    }
  }

  private void OnDestroy()
  {
    // The audio service may no longer exist during teardown, and Stop is skipped in that case.
    if (SingletonGameObject<AudioPlayService>.IsExists)
    {
      Service<AudioPlayService>.SharedInstance.Stop(instanceId);
    }
  }

  public void Load(Settings settings, Dictionary<string, Asset> assetDictionary, Action completion)
  {
    this.settings = settings;
    this.assetDictionary = assetDictionary;

    character = settings.Character;
    costume = settings.Costume;
    List<Voice> voices = settings.Voices;
    voiceMap = new Dictionary<string, Voice>();
    // Voices are keyed by AssetCode, so Talk and EnableNoTouchVoice can look up the codes named on
    // the Character.
    if (ListUtil.IsNullOrEmpty(voices) == false)
    {
      foreach (Voice voice in voices)
      {
        voiceMap.Merge(voice.AssetCode, voice);
      }
    }

    this.assetDictionary = assetDictionary;

    // The previous Live2D view is closed before a new one is added, and IsLoaded stays false until
    // Ready calls back.
    Unload();

    live2DView = this.ParentController().AddView<Live2DView>(global::Live2DView.Prefab, characterLayerDepth);

    IsAutoSpeaking = false;

    Asset loadLive2DModel = GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
    // Only this one costume, taken from the caller's asset dictionary, is handed to Ready.
    var loadCostumes = new Dictionary<string, Asset>() { { costume.CostumeAssetCode, AssetDictionaryExtensions.Asset(assetDictionary, costume.CostumeAssetCode) } };
    live2DView.Live2DService.Ready(loadCostumes, loadLive2DModel, (_result) => {
      IsLoaded = true;

      tapView = this.ParentController().AddView<Live2DTapView>(global::Live2DTapView.Prefab, tapLayerDepth);
      // A tap restarts the no-touch countdown, even after it has fired, and then goes to hit
      // testing. The tap view starts disabled; Show or a finished Move enables it.
      tapView.Initialize((_position) => {
        if (noTouchCallBackPerInterval != null) {
          elapsedTimeLastTap = 0;
          noTouchCallBackPerInterval.Doing = true;
        }
        OnTapCharacter(_position);
      });
      tapView.Disable();

      if (completion != null) {
        completion();
      }
    });
  }

  public void Unload()
  {
    if (live2DView != null)
    {
      live2DView.Close();
    }

    IsLoaded = false;
  }

  public void Show(Action completion)
  {
    if (!IsLoaded) {
      return;
    }

    var chainManager = ActionChainManager.Create(gameObject);
    // The costume is first shown at the left off-screen x with the idle motion. It is then placed
    // at characterPosition, and the tap area is moved and enabled to match.
    chainManager.Add(() => {
      live2DView.Live2DService.Show(costume.CostumeAssetCode, StoryConstants.X.LeftOffScreen);
      live2DView.Live2DService.SetEffectMotion(costume.CostumeAssetCode, true);
      PlayIdleMotion();
    });
    chainManager.Add(() => {
      live2DView.Live2DService.Show(costume.CostumeAssetCode, characterPosition.localPosition.x);
      tapView.Move(characterPosition.localPosition.x);
      tapView.Enable();
    });
    chainManager.Add(() => {
      if (completion != null) {
        completion();
      }
    });
    chainManager.Execute();
  }

  public void Move(float x, float duration, Action completion)
  {
    if (!IsLoaded) {
      return;
    }

    // Taps are disabled while the model moves. When the move ends, the tap area is placed at the
    // new x and enabled again.
    tapView.Disable();

    live2DView.Live2DService.Move(costume.CostumeAssetCode, x, duration, iTween.EaseType.linear, (_assetCode) => {
      tapView.Move(x);
      tapView.Enable();

      if (completion != null) {
        completion();
      }
    });
  }

  public bool IsPlayingMotionOrVoice()
  {
    if (IsPlayingMotion() || IsPlayingVoice()) {
      return true;
    }
    return false;
  }

  public bool IsPlayingMotion()
  {
    if (!IsLoaded) {
      return false;
    }
    if (live2DView.Live2DService.IsPlayingMotion(costume.CostumeAssetCode)) {
      return true;
    }

    return false;
  }

  public void PlayMotion(string motionName)
  {
    if (!IsLoaded) {
      return;
    }
    live2DView.Live2DService.Motion(costume.CostumeAssetCode, motionName, null);
  }

  public void PlayIdleMotion()
  {
    PlayMotion(Live2DService.Constants.IdleMotionName);
  }

  public bool IsPlayingVoice()
  {
    if (!IsLoaded) {
      return false;
    }

    // Only the most recent voice is checked; a null or empty code counts as not playing.
    if (!string.IsNullOrEmpty(latestPlayVoiceAssetCode) && Service<AudioPlayService>.SharedInstance.IsPlaying(latestPlayVoiceAssetCode, false))
    {
      return true;
    }

    return false;
  }

  public void PlayVoice(Voice voice, bool isWithVoice)
  {
    UpdateComment(voice.Comment);
    PlayMotion(voice.Motion);
    // Without isWithVoice only the comment and motion change; latestPlayVoiceAssetCode stays as it
    // was, so Update's auto-speak state is unaffected.
    if (isWithVoice) {
      PlayVoice(voice.AssetCode, voice.LipSync);
    }
  }

  public void PlayVoice(string voiceAssetCode, bool isLipSync)
  {
    if (!IsLoaded) {
      return;
    }

    Service<AudioPlayService>.SharedInstance.PlayOnce(instanceId, voiceAssetCode, AudioPlayService.AudioLayerType.Voice, true, 1f, 0.0f);
    latestPlayVoiceAssetCode = voiceAssetCode;
    isLatestPlayVoiceLipSync = isLipSync;
  }

  public void Talk(bool isForce, bool isWithVoice)
  {
    // Unforced calls, such as those from taps, do nothing while a motion or voice is playing;
    // forced calls always pick a new line.
    if (IsPlayingMotionOrVoice() && !isForce) {
      return;
    }

    string voiceAssetCode = string.Empty;
    // Unity's integer Random.Range excludes the upper bound, so random is 1 or 2. Half the time
    // the general voice is used, otherwise the voice for Watch.NowTimeType, and unknown time types
    // fall back to the night voice.
    int random = UnityEngine.Random.Range(1, 3);
    if (random == 1)
    {
      voiceAssetCode = character.VoiceAssetCodeGeneral;
    }
    else
    {
      switch (Watch.NowTimeType)
      {
        case Watch.TimeType.Morning:
          voiceAssetCode = character.VoiceAssetCodeMorning;
          break;
        case Watch.TimeType.Afternoon:
          voiceAssetCode = character.VoiceAssetCodeAfternoon;
          break;
        case Watch.TimeType.Evening:
          voiceAssetCode = character.VoiceAssetCodeEvening;
          break;
        case Watch.TimeType.Night:
        default:
          voiceAssetCode = character.VoiceAssetCodeNight;
          break;
      }
    }

    // An empty code leaves the comment and motion unchanged. A code missing from voiceMap falls
    // back to CommentMain with the idle motion.
    if (!string.IsNullOrEmpty(voiceAssetCode))
    {
      Voice voice = null;
      if (voiceMap.TryGetValue(voiceAssetCode, out voice))
      {
        PlayVoice(voice, isWithVoice);
      }
      else
      {
        UpdateComment(character.CommentMain);
        PlayIdleMotion();
      }
    }
  }

  public void OnTapCharacter(Vector2 worldPosition)
  {
    if (!IsLoaded) {
      return;
    }
    // A null index means the tap missed the model; a hit calls unforced Talk with voice.
    var hitSurfaceIndex = live2DView.Live2DService.Tap(costume.CostumeAssetCode, worldPosition);
    if (hitSurfaceIndex.HasValue)
    {
      Talk(false, true);
    }
  }

  public void EnableNoTouchVoice()
  {
    if (!IsLoaded) {
      return;
    }

    // One timer at most is created, and the character needs a no-touch code that is present in
    // voiceMap.
    if (noTouchCallBackPerInterval != null) {
      return;
    }

    if (string.IsNullOrEmpty(character.VoiceAssetCodeNotouch)) {
      return;
    }

    Voice voice = null;
    if (!voiceMap.TryGetValue(character.VoiceAssetCodeNotouch, out voice)) {
      return;
    }

    elapsedTimeLastTap = 0;
    noTouchCallBackPerInterval = ComponentUtil.GetComponent<CallBackPerInterval>(gameObject);
    noTouchCallBackPerInterval.Interval = 0.1f;
    // Every 0.1 s the counter grows; at 15 s the voice plays with audio, and the timer pauses
    // until the next tap sets Doing again.
    noTouchCallBackPerInterval.Callback = () => {
      elapsedTimeLastTap += noTouchCallBackPerInterval.Interval;
      if (elapsedTimeLastTap >= noTouchTimeThreshold) {
        PlayVoice(voice, true);
        noTouchCallBackPerInterval.Doing = false;
      }
    };
    noTouchCallBackPerInterval.Doing = true;
  }

  public void DisableNoTouchVoice()
  {
    if (!IsLoaded) {
      return;
    }

    if (noTouchCallBackPerInterval == null) {
      return;
    }

    // Stops and removes the timer component, so a later EnableNoTouchVoice builds a fresh one.
    noTouchCallBackPerInterval.Doing = false;
    Destroy(noTouchCallBackPerInterval);
    noTouchCallBackPerInterval = null;
  }

  public void UpdateComment(string comment)
  {
    // The user's story name replaces the placeholder when it is set. The name label comes from the
    // costume's character id, and the tone styling is applied only when both labels exist.
    if (Service<UserService>.SharedInstance.User.StoryName != null)
    {
      comment = comment.Replace(UserStorySetting.UserNamePlaceHolder, Service<UserService>.SharedInstance.User.StoryName);
    }

    characterMessage.TrySetText(comment);
    characterName.TrySetText(SingletonInstance<CharacterNameCatalog>.SharedInstance.GetFirstName(costume.CharacterId));

    if (characterMessage != null && characterName != null) {
      CharacterToneUtil.ApplyToUILabel(characterMessage, characterName.text);
    }
  }
}
