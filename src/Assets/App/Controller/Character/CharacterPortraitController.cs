/*
 * Shows a single character full-screen, zoomed in and rotated a quarter turn, then plays one talk.
 * Before appearing it takes settings, background and BGM from the parameters. It asks the server
 * for the character's room data only when settings are missing and an id is given. It then sets
 * the background texture and loads the character into the helper. onAppear waits for the helper to
 * show the character before adjusting both Live2D cameras.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterPortraitController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string CharacterId = "CharacterId";
        public static readonly string CharacterSettings = "CharacterSettings";
        public static readonly string BackgroundAssetCode = "BackgroundAssetCode";
        public static readonly string BgmAssetCode = "BgmAssetCode";
        public static readonly string AssetDictionary = "assetDictionary";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Character"; }
    }

    public static string PrefabName
    {
        get { return "CharacterPortraitController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override bool IsFullScreen
    {
        get { return true; }
    }

    /// <summary>
    /// Assigned as the orthographic size of both Live2D cameras. A smaller value covers a smaller
    /// area, so the character appears larger.
    /// </summary>
    private static float zoomRatio = 0.6f;

    /// <summary>
    /// A 90-degree turn about the Z axis, applied to both the drawn view and the tap view.
    /// </summary>
    private static Quaternion rotation = Quaternion.AngleAxis(90, new Vector3(0, 0, 1f));

    [SerializeField] private UITexture background = null;
    [SerializeField] private RoomCharacterHelper characterHelper = null;

    private RoomCharacterHelper.Settings characterSettings;
    private string backgroundAssetCode;
    private string bgmAssetCode;
    private Dictionary<string, Asset> assetDictionary;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        int characterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);
        characterSettings = controllerParameter.GetValue<RoomCharacterHelper.Settings>(ParameterKey.CharacterSettings);
        backgroundAssetCode = controllerParameter.GetValue<string>(ParameterKey.BackgroundAssetCode);
        bgmAssetCode = controllerParameter.GetValue<string>(ParameterKey.BgmAssetCode);

        assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        if (assetDictionary == null)
        {
            assetDictionary = new Dictionary<string, Asset>();
        }

        ActionChainManager ac = ActionChainManager.Create(gameObject);
        // Fetches only when no settings were passed and the id is nonzero. On failure the outer
        // completion gets the error and _completion is not called.
        if (characterSettings == null && characterId != 0)
        {
            ac.Add((_completion) =>
            {
                var request = new CharacterRoomTopRequest(characterId);
                CommunicateServerOnWillAppear(request,
                    (_response) =>
                    {
                        var response = _response as CharacterRoomTopResponse;
                        assetDictionary.Merge(response.AssetDictionary);
                        characterSettings = new RoomCharacterHelper.Settings();
                        characterSettings.Character = response.Character;
                        characterSettings.Costume = response.Costume;
                        characterSettings.Voices = response.Voices;
                        // Passed-in background and BGM codes win. Otherwise they come from the
                        // response, with the background texture picked for the response's time
                        // type.
                        if (string.IsNullOrEmpty(backgroundAssetCode))
                        {
                            backgroundAssetCode = response.Background.TimeTypeTextureAssetCode(response.BackgroundTimeType);
                        }
                        if (string.IsNullOrEmpty(bgmAssetCode) && response.Bgm != null)
                        {
                            bgmAssetCode = response.Bgm.BgmAssetCode;
                        }
                        _completion();
                    },
                    completion);
            });
        }

        // Relies on the settings and background having been set by the parameters or by the fetch
        // above.
        ac.Add((_completion) =>
        {
            background.TrySetTexture(assetDictionary, backgroundAssetCode);
            characterHelper.Load(characterSettings, assetDictionary, _completion);
        });

        ac.Add(() =>
        {
            completion(ControllerTransitionStatus.Completed);
        });

        ac.Execute();
    }

    public override void onAppear()
    {
        characterHelper.Show(() =>
        {
            // The tap view gets the same zoom and rotation as the drawn view so the two stay
            // aligned.
            characterHelper.Live2DView.Layer.LayerCamera.orthographicSize = zoomRatio;
            characterHelper.Live2DView.transform.localRotation = rotation;
            characterHelper.Live2DTapView.Layer.LayerCamera.orthographicSize = zoomRatio;
            characterHelper.Live2DTapView.transform.localRotation = rotation;
            characterHelper.Talk(true, false);
        });
    }

    public override void PlayBGM()
    {
        // Uses the passed or fetched BGM; without one it defers to the base implementation.
        if (string.IsNullOrEmpty(bgmAssetCode))
        {
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(bgmAssetCode, 1.0f, true);
        }
    }
}
