/*
 * Runs a camera-backed photo screen with one or two Live2D characters that the user can tap to
 * hear lines, drag sideways and capture. On appearing it first asks for camera permission. Only
 * when permission is granted does SetupController open the rear camera, fetch any character that
 * was not passed in as settings, index the characters by costume asset code and hand their x
 * positions to the character helper before reporting completion. Talk later reads the
 * costume-keyed maps built there. The drag handlers share draggingCharacterKey and lastPosition
 * across start, move and release.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterPhotoStudioController : AppPrefabController
{
    /// <summary>
    /// Keys read in SetupController. A passed settings entry takes precedence over the matching id;
    /// the id is used only to fetch from the server when settings are absent.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string FirstCharacterId = "FirstCharacterId";
        public static readonly string SecondCharacterId = "SecondCharacterId";
        public static readonly string FirstCharacterSettings = "FirstCharacterSettings";
        public static readonly string SecondCharacterSettings = "SecondCharacterSettings";
        public static readonly string BgmAssetCode = "BgmAssetCode";
        /// <summary>
        /// Its value is lowercase, unlike the other keys, so callers must use this constant rather
        /// than retyping the name.
        /// </summary>
        public static readonly string AssetDictionary = "assetDictionary";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Character"; }
    }

    public static string PrefabName
    {
        get { return "CharacterPhotoStudioController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override bool IsFullScreen
    {
        get { return true; }
    }

    [SerializeField] private GKUILayer uiLayer = null;
    [SerializeField] private MultiCharacterHelper characterHelper = null;
    [SerializeField] private WebCamManager webCamManager = null;
    [SerializeField] private CaptureMaker captureMaker = null;
    [SerializeField] private DialogView photoDialogView = null;
    [SerializeField] private UISprite dragHand = null;
    [SerializeField] private GameObject uniAndroidPermissionGo = null;
    private RoomCharacterHelper.Settings firstCharacterSettings;
    private RoomCharacterHelper.Settings secondCharacterSettings;
    private string bgmAssetCode;
    /// <summary>
    /// Starts as the passed dictionary or an empty one. Server responses are merged into it and
    /// Live2DMainmotions is added before it is handed to the character helper.
    /// </summary>
    private Dictionary<string, Asset> assetDictionary;
    /// <summary>
    /// Costume asset codes of the shown characters, first then second; onAppear greets each one.
    /// </summary>
    private List<string> assetCodes;
    /// <summary>
    /// Keyed by costume asset code, which is also the character key the helper passes back to Talk
    /// and the drag handlers.
    /// </summary>
    private Dictionary<string, Character> assetCodeCharacterMap;
    /// <summary>
    /// For each costume, a map from voice asset code to Voice, built from the settings' Voices
    /// list; a later voice with the same code replaces an earlier one.
    /// </summary>
    private Dictionary<string, Dictionary<string, Voice>> assetCodeVoiceMap;
    /// <summary>
    /// Null or empty when no drag is active, and OnDragDropMove ignores events then.
    /// </summary>
    private string draggingCharacterKey;
    private float draggingCharacterPosXDiff;
    /// <summary>
    /// Last pointer position in uiLayer local space, so each move applies only the change since the
    /// previous event.
    /// </summary>
    private Vector2 lastPosition;
    /// <summary>
    /// Local x positions: centre for a single character, left and right when both are present.
    /// </summary>
    private const int CharaPosCenter = 0;
    private const int CharaPosLeft = -180;
    private const int CharaPosRight = 180;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Setup waits for the camera permission result. A grant runs SetupController; a refusal
        // ends the transition as Redirected.
        AuthorizationRequestFunction authorizationRequestFunction = uniAndroidPermissionGo.AddMissingComponent<AuthorizationRequestFunction>();
        authorizationRequestFunction.StartAuthorization(
            AndroidPermission.CAMERA,
            () => { SetupController(controllerParameter, completion); },
            () => { completion(new ControllerTransitionStatus(ControllerTransitionStatus.ErrorCode.Redirected)); }
        );
        // The drag hand is activated but fully transparent, so OnDragStart only has to fade it in.
        dragHand.TrySetActive(true);
        dragHand.alpha = 0f;
    }

    public override void onAppear()
    {
        // Characters are shown first, then each one plays a greeting motion on the Hair hit area
        // without sound (withVoice false).
        ActionChainManager ac = ActionChainManager.Create(gameObject);
        ac.Add(() =>
        {
            characterHelper.ShowCharacters();
        });
        ac.Add(() =>
        {
            foreach (var _assetCode in assetCodes) {
                Talk(_assetCode, L2DHitArea.HitAreaType.Hair, false);
            }
        });
        ac.Execute();
    }

    public override void OnDisappear()
    {
        webCamManager.OnDisappear();
    }

    private void SetupController(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Without a usable camera or a rear-facing device (index below zero), the transition is
        // redirected and nothing else is set up.
        if(!webCamManager.IsAvailable() || webCamManager.FindRearIndex() < 0)
        {
            completion(new ControllerTransitionStatus(ControllerTransitionStatus.ErrorCode.Redirected));
            return;
        }

        webCamManager.InitializeDevice(webCamManager.FindRearIndex());

        // The helper reports taps and drags by character key, which is the costume asset code used
        // in the maps built below.
        characterHelper.OnTap = Talk;
        characterHelper.OnDragStartCharacter = OnDragStart;
        characterHelper.OnDragMoveCharacter = OnDragDropMove;
        characterHelper.OnDragReleaseCharacter = OnDragDropRelease;

        // An id of 0 means that slot is not fetched from the server.
        int firstCharacterId = controllerParameter.GetValue<int>(ParameterKey.FirstCharacterId);
        int secondCharacterId = controllerParameter.GetValue<int>(ParameterKey.SecondCharacterId);
        firstCharacterSettings = controllerParameter.GetValue<RoomCharacterHelper.Settings>(ParameterKey.FirstCharacterSettings);
        secondCharacterSettings = controllerParameter.GetValue<RoomCharacterHelper.Settings>(ParameterKey.SecondCharacterSettings);
        bgmAssetCode = controllerParameter.GetValue<string>(ParameterKey.BgmAssetCode);

        // A null dictionary is replaced so the Merge calls and the Live2DMainmotions assignment
        // below have a target.
        assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        if (assetDictionary == null)
        {
            assetDictionary = new Dictionary<string, Asset>();
        }
        assetCodes = new List<string>();
        assetCodeCharacterMap = new Dictionary<string, Character>();
        assetCodeVoiceMap = new Dictionary<string, Dictionary<string, Voice>>();

        ActionChainManager ac = ActionChainManager.Create(gameObject);

        // The server is asked only when no settings were passed and the id is nonzero. On failure
        // the outer completion receives the error and _completion is never called.
        if (firstCharacterSettings == null && firstCharacterId != 0)
        {
            ac.Add((_completion) =>
            {
                var request = new CharacterRoomTopRequest(firstCharacterId);
                CommunicateServerOnWillAppear(request,
                    (_response) =>
                    {
                        var response = _response as CharacterRoomTopResponse;
                        // Only the first character's response can supply the BGM, and only when
                        // none was passed in; the second fetch leaves bgmAssetCode alone.
                        if(string.IsNullOrEmpty(bgmAssetCode) && response.Bgm != null)
                        {
                            bgmAssetCode = response.Bgm.BgmAssetCode;
                        }
                        assetDictionary.Merge(response.AssetDictionary);
                        firstCharacterSettings = new RoomCharacterHelper.Settings();
                        firstCharacterSettings.Character = response.Character;
                        firstCharacterSettings.Costume = response.Costume;
                        firstCharacterSettings.Voices = response.Voices;
                        _completion();
                    },
                    completion);
            });            
        }
        if (secondCharacterSettings == null && secondCharacterId != 0)
        {
            ac.Add((_completion) =>
            {
                var request = new CharacterRoomTopRequest(secondCharacterId);
                CommunicateServerOnWillAppear(request,
                    (_response) =>
                    {
                        var response = _response as CharacterRoomTopResponse;
                        assetDictionary.Merge(response.AssetDictionary);
                        secondCharacterSettings = new RoomCharacterHelper.Settings();
                        secondCharacterSettings.Character = response.Character;
                        secondCharacterSettings.Costume = response.Costume;
                        secondCharacterSettings.Voices = response.Voices;
                        _completion();
                    },
                    completion);
            });
        }
        
        // Queued after the fetches and relies on them having filled the settings. Either slot may
        // still be null (for example id 0 with no settings), and that slot is then skipped.
        ac.Add((_completion) =>
        {
            if(firstCharacterSettings != null)
            {
                // The costume asset code keys all three structures. If both characters share one
                // code, assetCodes lists it twice, while the map entries and the x position hold
                // the second character's values.
                var costumeAssetCode = firstCharacterSettings.Costume.CostumeAssetCode;
                assetCodes.Add(costumeAssetCode);
                assetCodeCharacterMap[costumeAssetCode] = firstCharacterSettings.Character;
                var voiceMap = new Dictionary<string, Voice>();
                firstCharacterSettings.Voices.ForEach((_voice) => {
                    voiceMap[_voice.AssetCode] = _voice;
                });
                assetCodeVoiceMap[costumeAssetCode] = voiceMap;
            }
            if (secondCharacterSettings != null)
            {
                var costumeAssetCode = secondCharacterSettings.Costume.CostumeAssetCode;
                assetCodes.Add(costumeAssetCode);
                assetCodeCharacterMap[costumeAssetCode] = secondCharacterSettings.Character;
                var voiceMap = new Dictionary<string, Voice>();
                secondCharacterSettings.Voices.ForEach((_voice) => {
                    voiceMap[_voice.AssetCode] = _voice;
                });
                assetCodeVoiceMap[costumeAssetCode] = voiceMap;                
            }
            var characterXPosDictionary = new Dictionary<string, float>();
            // With two characters the first is at -180 and the second at 180. With one character
            // it is at 0. With none the dictionary stays empty.
            if (firstCharacterSettings != null && secondCharacterSettings != null)
            {
                characterXPosDictionary[firstCharacterSettings.Costume.CostumeAssetCode] = CharaPosLeft;
                characterXPosDictionary[secondCharacterSettings.Costume.CostumeAssetCode] = CharaPosRight;
            }
            else if (firstCharacterSettings != null)
            {
                characterXPosDictionary[firstCharacterSettings.Costume.CostumeAssetCode] = CharaPosCenter;
            }
            else if (secondCharacterSettings != null)
            {
                characterXPosDictionary[secondCharacterSettings.Costume.CostumeAssetCode] = CharaPosCenter;
            }
            // The shared main motions asset from the preload service is added so the helper
            // receives it along with the character assets.
            assetDictionary[PreloadAssetCodes.Live2DMainmotions] = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            // The helper calls _completion when its initialization is done, and the final step
            // then reports Completed.
            characterHelper.Initialize(characterXPosDictionary, assetDictionary, _completion);
        });
        
        ac.Add(() =>
        {
            completion(ControllerTransitionStatus.Completed);
        });
        
        ac.Execute();
    }
    
    public override void PlayBGM()
    {
        // Uses the BGM that was passed in or supplied by the first character's response; without
        // one it defers to the base implementation.
        if (string.IsNullOrEmpty(bgmAssetCode))
        {
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(bgmAssetCode, 1.0f, true);
        }
    }
    
    /// <summary>
    /// Tap handler for the helper; taps always play with voice.
    /// </summary>
    private void Talk(string characterKey, L2DHitArea.HitAreaType hitAreaType)
    {
        Talk(characterKey, hitAreaType, true);
    }

    private void Talk(string characterKey, L2DHitArea.HitAreaType hitAreaType, bool withVoice)
    {
        // Indexing throws KeyNotFoundException for a key that was not registered in
        // SetupController.
        var character = assetCodeCharacterMap[characterKey];
        var voiceMap = assetCodeVoiceMap[characterKey];

        var voiceAssetCode = string.Empty;
        // Range with int bounds excludes the maximum, so talkPattern is 1 or 2. Half the time this
        // picks the general line, otherwise the line for the current time of day.
        var talkPattern = UnityEngine.Random.Range(1, 3);
        if (talkPattern == 1)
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
                // Night and any unlisted time type share the night line.
                default:
                    voiceAssetCode = character.VoiceAssetCodeNight;
                    break;
            }
        }

        Voice voice = null;
        // Nothing plays if the chosen code is empty or that voice is not in this character's
        // Voices list.
        if (!string.IsNullOrEmpty(voiceAssetCode) &&
            voiceMap.TryGetValue(voiceAssetCode, out voice))
        {
            characterHelper.PlayCharacterByVoice(characterKey, voice, withVoice);
        }
    }

    private void OnDragStart(string characterKey, Vector2 worldPosition)
    {
        // The pointer is converted into uiLayer local space, so the hand placement and the drag
        // deltas use the same coordinates.
        var localPosition = PositionUtil.ConvertPositionWorldToLocal(worldPosition, uiLayer.gameObject);
        PositionUtil.LocalPositionAtXY(dragHand.gameObject, localPosition.x, localPosition.y);
        // Fades the hand back in, reversing the alpha 0 set in onWillAppear and the fade-out on
        // release.
        TweenA.Add(dragHand.gameObject, 0.1f, 1f).EaseInCubic();
        
        this.draggingCharacterKey = characterKey;
        this.lastPosition = localPosition;
    }

    private void OnDragDropMove(Vector2 worldPosition)
    {
        // Moves that arrive after release, or without a start, are ignored.
        if(string.IsNullOrEmpty(draggingCharacterKey)) {
            return;
        }

        var localPosition = PositionUtil.ConvertPositionWorldToLocal(worldPosition, uiLayer.gameObject);
        PositionUtil.LocalPositionAtXY(dragHand.gameObject, localPosition.x, localPosition.y);
        // Only the horizontal change is applied. Example: last x 100 and pointer now at 130, with
        // the character at -180, gives posX -150; y movement is ignored.
        var distanceX = localPosition.x - lastPosition.x;
        var characterPosition = characterHelper.GetCharacterPosition(draggingCharacterKey);
        var posX = characterPosition.x + distanceX;
        characterHelper.MoveCharaPosition(draggingCharacterKey, posX, false, null);
        
        // Updating lastPosition after every move keeps the next delta incremental instead of
        // measuring it from the drag start.
        this.lastPosition = localPosition;
    }

    private void OnDragDropRelease()
    {
        TweenA.Add(dragHand.gameObject, 0.1f, 0f).EaseOutCubic();
        // Clearing the key turns later move events into no-ops until the next drag start.
        this.draggingCharacterKey = null;
    }

    public void OnClickTakePicture()
    {
        // Touch effects and the UI layer are hidden so they are not in the capture. Each of the
        // four outcome callbacks turns them back on before showing its message.
        AppApplication.SetActiveTouchEffector(false);
        uiLayer.TrySetActive(false);
        captureMaker.Capture(() => {
            AppApplication.SetActiveTouchEffector(true);
            uiLayer.TrySetActive(true);
            ShowDialogView(AppLocalization.Dictionary.PhotoStudioCaptureSavedAndroid, null, null, null, true, false, false);
        }, () => {
            AppApplication.SetActiveTouchEffector(true);
            uiLayer.TrySetActive(true);
            ShowDialogView(AppLocalization.Dictionary.PhotoStudioCaptureDiniedAndroid, null, null, null, true, false, false);
        }, () => {
            AppApplication.SetActiveTouchEffector(true);
            uiLayer.TrySetActive(true);
            ShowDialogView(AppLocalization.Dictionary.PhotoStudioCaptureShouldAskAndroid, null, null, null, true, false, false);
        }, (errMsg) => {
            AppApplication.SetActiveTouchEffector(true);
            uiLayer.TrySetActive(true);
            ShowDialogView(string.Format(AppLocalization.Dictionary.PhotoStudioCaptureError, errMsg), null, null, null, true, false, false);
        });
    }
}
