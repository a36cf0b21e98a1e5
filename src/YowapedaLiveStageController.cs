/*
 * Shows an event live stage with two mini characters that keep looping through motions sent by the
 * server. onWillAppear requests the stage for an area id and readies only the left and right
 * character assets. It completes once both are ready. onAppear places the characters at two scene
 * transforms' local positions and scales, then starts a chain in which each finished left-side
 * motion starts the next setting on both sides.
 */
using System.Collections.Generic;
using UnityEngine;

public class YowapedaLiveStageController : AppPrefabController
{
  // UI Elements

  [SerializeField]
  private Transform leftMiniCharacterTransform;
  [SerializeField]
  private Transform rightMiniCharacterTransform;

  // User Data

  private CollaboEventYowapedaLiveStageResponse response;

  // SS

  private MiniCharacterView miniCharacterView;
  /// <summary>
  /// An endless enumerator over the motion settings; [a, b] yields a, b, a, b and so on.
  /// </summary>
  private IEnumerator<MiniCharacterMotionSetting> motionSettingRotator;

  // Asset

  public static string PrefabDirPath { get { return "Prefabs/Yowapeda"; } }

  public static string PrefabName { get { return "YowapedaLiveStageController"; } }

  protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

  public override void onWillAppear
    (
        GameKit.ControllerParameter controllerParameter,
        System.Action<GameKit.IControllerTransitionStatus> completion
    )
  {
    var areaId = controllerParameter.GetValue<int>(ParameterKey.AreaId);
    var request = new CollaboEventYowapedaLiveStageRequest(areaId);
    CommunicateServerOnWillAppear(request, _response =>
    {
      response = _response as CollaboEventYowapedaLiveStageResponse;

      // Only the two character codes are copied into this smaller dictionary for Ready.
      var assetDictionary = new Dictionary<string, Asset>();
      assetDictionary.Add(response.LeftSsAssetCode, response.AssetDictionary.Asset(response.LeftSsAssetCode));
      assetDictionary.Add(response.RightSsAssetCode, response.AssetDictionary.Asset(response.RightSsAssetCode));

      miniCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL3);
      miniCharacterView.SsMotionManager.Ready(assetDictionary, () =>
      {
        completion(GameKit.ControllerTransitionStatus.Completed);
      });
    }, completion);
  }

  public override void onAppear()
  {
    GameKit.UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);

    miniCharacterView.SsMotionManager.Show(response.LeftSsAssetCode, leftMiniCharacterTransform.localPosition, leftMiniCharacterTransform.localScale);
    miniCharacterView.SsMotionManager.Show(response.RightSsAssetCode, rightMiniCharacterTransform.localPosition, rightMiniCharacterTransform.localScale);
    motionSettingRotator = CreateMotionSettingRotator(response.MotionSettings);
    PlayMiniCharacter();
  }

  public override void PlayBGM()
  {
    // A BGM code in the response replaces the controller's default BGMMain.
    if (string.IsNullOrEmpty(response.BgmAssetCode))
    {
      base.PlayBGM();
    }
    else
    {
      CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
    }
  }

  private void PlayMiniCharacter()
  {
    // MoveNext must run before Current is read, since a fresh enumerator has no current item.
    motionSettingRotator.MoveNext();
    var motionSetting = motionSettingRotator.Current;
    // Only the left motion's completion schedules the next step. The right side plays the same
    // motion without a callback, so both restart together each time the left finishes.
    miniCharacterView.PlayOnce(response.LeftSsAssetCode, motionSetting.MotionType, motionSetting.MotionNumber, _go =>
    {
      PlayMiniCharacter();
    });
    miniCharacterView.PlayOnce(response.RightSsAssetCode, motionSetting.MotionType, motionSetting.MotionNumber);
  }

  private IEnumerator<MiniCharacterMotionSetting> CreateMotionSettingRotator(List<MiniCharacterMotionSetting> motionSettings)
  {
    while (true)
    {
      foreach (var item in motionSettings)
      {
        yield return item;
      }
    }
  }

  public class ParameterKey
  {
    public static readonly string AreaId = "AreaId";
  }
}
