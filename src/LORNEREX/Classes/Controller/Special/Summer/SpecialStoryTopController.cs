/*
 * Top page of the summer special. It fetches campaign data before appearing, then shows the
 * background, title and chosen BGM from that response. Two buttons switch to the story list and to
 * the other-school character list. Both pass a parameter built by
 * CreateControllerParameterAddedReturnAction(null).
 */
using System;
using UnityEngine;
using GameKit;

/// <summary>
/// TOP画像
/// </summary>
public class SpecialStoryTopController : AppPrefabController
{
    [SerializeField]    private Header                 header;         // ヘッダー

    private SpecialStoryTopResponse response;

    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Special"; } }
    public static string PrefabName    { get { return "SpecialStoryTopController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }
        
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        SpecialStoryTopRequest request = new SpecialStoryTopRequest();
        CommunicateServerOnWillAppear(request, onSuccess: (ServerResponse _response) =>
        {
            // onAppear and PlayBGM read response directly, so they rely on this assignment having
            // run before completion is reported.
            response = _response as SpecialStoryTopResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, switchCompletion: completion);
    }

    public override void onAppear()
    {
        // An empty or null code skips the texture, leaving the prefab's background.
        if (!string.IsNullOrEmpty(response.BackgroundAssetCode))
        {
            UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);
        }

        header.SetTitle(response.CampaignName);
    }

    public override void PlayBGM()
    {
        // NOTE: 指定BGMが無い場合はデフォルト再生
        if (string.IsNullOrEmpty(response.BgmAssetCode))
        {
            // An empty or null BgmAssetCode falls back to the base class's BGM playback.
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
        }
    }
    #endregion Override

    public void OnClickStoryList()
    {
        // Nothing is added to the parameter before switching.
        ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction(null);
        AppApplication.SwitchController<SpecialStoryListController>(controllerParameter);
    }

    public void OnClickOtherSchoolCharacters()
    {
        ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction(null);
        AppApplication.SwitchController<CharacterListOtherSchoolController>(controllerParameter);
    }
}
