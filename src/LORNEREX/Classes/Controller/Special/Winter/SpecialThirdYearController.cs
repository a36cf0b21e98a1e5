/*
 * Special page that fetches its title, background, button text, BGM, login bonus id and web URL
 * from the server before appearing. onAppear only fills the UI from that response. The two click
 * handlers either open the login bonus detail for the response's bonus id or open the response's
 * URL through the browser service.
 */
using System;
using UnityEngine;
using GameKit;

/// <summary>
/// スペシャルページ(3年生大切なクリスマス)
/// </summary>
public class SpecialThirdYearController : AppPrefabController
{
    [SerializeField]    private Header  header;     // ヘッダー
    [SerializeField]    private NavigationButton    webButton;      // サイト誘導ボタン

    private SpecialThirdYearResponse    response;

    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Special"; } }
    public static string PrefabName    { get { return "SpecialThirdYearController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        SpecialThirdYearRequest request = new SpecialThirdYearRequest();
        CommunicateServerOnWillAppear(request, onSuccess: (ServerResponse _response) =>
        {
            response = _response as SpecialThirdYearResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, switchCompletion: completion);
    }

    public override void onAppear()
    {
        header.SetTitle(response.HeaderTitle);
        // The texture is set without first checking the code for empty.
        UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);
        webButton.ChangeText(response.WebButtonTitle);
    }

    public override void PlayBGM()
    {
        // NOTE: 指定BGMが無い場合はデフォルト再生
        if (string.IsNullOrEmpty(response.BgmAssetCode))
        {
            // An empty or null BgmAssetCode plays the base class's default BGM.
            base.PlayBGM();
        }
        else
        {
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
        }
    }
    #endregion Override


    /// <summary>
    /// ボーナスアイコン表示
    /// </summary>
    public void OnClickLoginBonus()
    {
        ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction(null);
        // The bonus id comes from the stored response, so this needs onWillAppear to have
        // succeeded.
        controllerParameter.Add(LoginBonusDetailController.ParameterKey.LoginBonusId, response.LoginBonusId);
        AppApplication.SwitchController<LoginBonusDetailController>(controllerParameter);
    }

    /// <summary>
    /// サイト誘導ボタン
    /// </summary>
    public void OnClickWeb()
    {
        // Opens the URL given by the server response through the shared browser service.
        Service<BrowserService>.SharedInstance.OpenURL(response.WebButtonUrl, null);
    }
}
