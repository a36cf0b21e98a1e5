/*
 * Shows a character's voice list over the character's background, with the Live2D character on
 * screen and voices played through it. A two-step chain first fetches the voice data and then
 * builds the Live2D model, and the transition completes only once the model is ready. onAppear
 * then fills in the header, the background and the list, passing in the handlers for locked voices
 * and playback.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterVoiceListController : AppPrefabController
{
    [SerializeField]
private Header  header;
[SerializeField]
private BackgroundViewModel  backgroundViewModel;
[SerializeField]
private CharacterVoiceListView  scrollView;
[SerializeField]
private Live2DCharacterHelper  characterHelper;

    private CharacterVoiceTopResponse voiceListResponse;

    private Dictionary<string, Asset> assets;

    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    public static string PrefabName { get { return "CharacterVoiceListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // 遷移元からパラメータを取得
        var characterId = controllerParameter.GetValue<int>(CharacterDetailController.ParameterKey.CharacterId);

        // The second step reads voiceListResponse and assets, so it must run after the fetch.
        var actionChainManager = ActionChainManager.Create(gameObject);

        actionChainManager.Add(_completion =>
        {
            // サーバーからデータを取得
            var request = new CharacterVoiceTopRequest(characterId);
            CommunicateServerOnWillAppear(request, _response =>
            {
                voiceListResponse = (CharacterVoiceTopResponse)_response;
                assets = _response.AssetDictionary;

                _completion();
            }, completion);
        });

        actionChainManager.Add(() =>
        {
            // Live2Dモデルの準備
            var costume = voiceListResponse.Costume;
            var live2dMainMotions = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
            characterHelper.Initialize(voiceListResponse.Character, costume, voiceListResponse.Voices, assets, live2dMainMotions, () =>
            {
                completion(ControllerTransitionStatus.Completed);
            });
        });

        actionChainManager.Execute();
    }

    public override void onAppear()
    {
        header.SetParentTitle(SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(voiceListResponse.Character.Id));
        backgroundViewModel.BindEntityToView(assets, voiceListResponse.Background, voiceListResponse.BackgroundTimeType);

        // 立ち絵表示
        characterHelper.ShowCharacters();

        // リストセット
        scrollView.Initialize(voiceListResponse.UserVoiceMap, voiceListResponse.FilteringTextTagGroupMap, voiceListResponse.FilteringTextTagsMap, assets, ShowCondition, OnClickPlay);
    }

    public override void PlayBGM()
    {
        // Plays the BGM carried in the response when it has a non-empty asset code; otherwise it
        // uses the base class's BGM.
        if (voiceListResponse.Bgm != null && !string.IsNullOrEmpty(voiceListResponse.Bgm.BgmAssetCode))
        {
            // 室内BGM再生
            CommonAudioPlayer.PlayBGM(voiceListResponse.Bgm.BgmAssetCode, 1f, true);
        }
        else
        {
            base.PlayBGM();
        }
    }

    /// <summary>
    /// Passed to the list as the action for a locked voice; the voice's unlock condition is handed
    /// to UnlockConditionUtil together with this controller.
    /// </summary>
    private void ShowCondition(Voice voice)
    {
        UnlockConditionUtil.SendRequestAndShowDialog(voice.UnlockCondition, this);
    }

    /// <summary>
    /// Passed to the list as the play action; the voice plays through the Live2D helper set up in
    /// onWillAppear.
    /// </summary>
    private void OnClickPlay(Voice voice)
    {
        characterHelper.PlayVoice(voice);
    }
}
