/*
 * Holds the hint loading view while the quest area list is fetched, then hands off to
 * QuestController. onWillAppear only reads the ShowOpening flag and completes at once. onAppear
 * shows the hint loader, requests the area list, and on success stops the BGM and builds
 * QuestController's parameters from the response and the flag. It then waits for the player to tap
 * finish on the loader before switching. A network error shows a dialog and, once that closes,
 * hides the loader and returns to MyPageController.
 */
using System;
using GameKit;
using UnityEngine;

public class QuestPrepareController : AppPrefabController
{
    public static string PrefabDirPath
    {
        get { return "Prefabs/Quest"; }
    }

    public static string PrefabName
    {
        get { return "QuestPrepareController"; }
    }

    /// <summary>
    /// Read in onWillAppear and forwarded unchanged to QuestController.
    /// </summary>
    private bool showOpening;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        showOpening = controllerParameter.GetValue<bool>(QuestController.ParameterKey.ShowOpening);

        completion(ControllerTransitionStatus.Completed);
    }

    public override void onAppear()
    {
        SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.Hint);
        // Taken right after Show so that it is the hint view now on screen; the response callback
        // uses it later.
        var hintLoadingView = SingletonGameObject<Loading>.SharedInstance.viewInstance as HintLoadingView;

        var handler = new AppErrorHandler(this);
        // On a network error the loader stays up behind the dialog. It is hidden only when the
        // dialog closes, just before the switch to MyPageController.
        handler.OnNetworkError = _appStatusCode => ShowDialogView(AppErrorHandler.GetErrorMessage(_appStatusCode), null,
                                                                  () => {
                                                                      SingletonGameObject<Loading>.SharedInstance.Hide();
                                                                      AppApplication.SwitchController<MyPageController>(true);
                                                                  });

        CommunicateServer(new QuestAreaListRequest(), Loading.LoadingViewType.Hint, _response => {
            CommonAudioPlayer.StopBGM();
            var questAreaListResponse = _response as QuestAreaListResponse;
            var param = new ControllerParameter();
            param.Add(QuestController.ParameterKey.QuestAreaListResponse, questAreaListResponse);
            param.Add(QuestController.ParameterKey.ShowOpening, showOpening);
            param.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
            // The switch is not made here. SetFinished lets the player finish the hint view, and
            // the switch happens in the click action.
            hintLoadingView.SetFinished(true);
            hintLoadingView.OnClickFinishAction = () => {
                // The action clears itself first, so a repeated tap cannot start a second switch.
                hintLoadingView.OnClickFinishAction = null;
                // The loader is hidden only in the switch callback, once QuestController has been
                // reached, so it covers the whole hand-off.
                AppApplication.SwitchController<QuestController>(param, _controller => SingletonGameObject<Loading>.SharedInstance.Hide(), true, Loading.LoadingViewType.Normal);
            };
        }, handler);
    }
}
