/*
 * Edits the user's nickname and story name. onWillAppear completes only after the preloaded
 * background is applied. onAppear fills both inputs from the current user held by UserService.
 * Each change button sends only its own input's value in a separate update request and shows the
 * completion dialog when the response arrives.
 */
using UnityEngine;

public class UserSettingController : AppPrefabController
{
  // UI Elements

  [SerializeField]
  private InputExtentionConsiderWebGL nickName;
  [SerializeField]
  private InputExtentionConsiderWebGL storyName;

  // Progress

  public static string PrefabDirPath { get { return "Prefabs/Setting"; } }

  public static string PrefabName { get { return "UserSettingController"; } }

  protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

  public override void onWillAppear
    (
        GameKit.ControllerParameter controllerParameter,
        System.Action<GameKit.IControllerTransitionStatus> completion
    )
  {
    GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background18, _asset =>
    {
      SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
      completion(GameKit.ControllerTransitionStatus.Completed);
    });
  }

  public override void onAppear()
  {
    nickName.Initialize(GameKit.Service<UserService>.SharedInstance.User.Name);
    storyName.Initialize(GameKit.Service<UserService>.SharedInstance.User.StoryName);
  }

  /// <summary>
  /// Sends only the story name; the nickname field is left unsent even if it was edited.
  /// </summary>
  public void OnClickChangeStoryName()
  {
    var request = new UserStorySettingUpdateRequest(storyName.InputValue);
    CommunicateServer(request, _response =>
    {
      ShowDialogView(AppLocalization.Dictionary.ChangeCompletionMessage, null, null, null, true, false, false);
    });
  }

  public void OnClickChangeNickName()
  {
    var request = new UserNameSettingUpdateRequest(nickName.InputValue);
    CommunicateServer(request, _response =>
    {
      ShowDialogView(AppLocalization.Dictionary.ChangeCompletionMessage, null, null, null, true, false, false);
    });
  }
}
