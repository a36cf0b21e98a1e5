/*
 * Shows the result of an event quest. onWillAppear keeps four distance and jewel counts from the
 * parameters and fetches result assets. It adds a background animation and the cycling mini
 * characters, and completes once the characters are initialized. onAppear clears transition
 * history and starts both animations at normal cadence. It then runs a chain: the result animation
 * modal, then a touch prompt, then a switch to MyPageController.
 */
using UnityEngine;

public class YowapedaQuestResultController : AppPrefabController
{
  // UI Elements

  [SerializeField]
  private Transform touchScreenPosition;

  // User Data

  private int beforeCyclingDistance;
  private int ssJewelsCount;
  private int baseAddedDistance;
  private int additionalAddedDistance;
  private CollaboEventYowapedaQuestResultAssetsResponse response;

  // SS

  private YowapedaCyclingBackgroundAnimationView backgroundAnimationView;
  private YowapedaCyclingMiniCharacterView miniCharacterView;

  // Asset

  public static string PrefabDirPath { get { return "Prefabs/Yowapeda"; } }

  public static string PrefabName { get { return "YowapedaQuestResultController"; } }

  protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

  public override void onWillAppear
    (
        GameKit.ControllerParameter controllerParameter,
        System.Action<GameKit.IControllerTransitionStatus> completion
    )
  {
    beforeCyclingDistance = controllerParameter.GetValue<int>(ParameterKey.BeforeCyclingDistance);
    ssJewelsCount = controllerParameter.GetValue<int>(ParameterKey.SsJewelsCount);
    baseAddedDistance = controllerParameter.GetValue<int>(ParameterKey.BaseAddedDistance);
    additionalAddedDistance = controllerParameter.GetValue<int>(ParameterKey.AdditionalAddedDistance);

    var request = new CollaboEventYowapedaQuestResultAssetsRequest();
    CommunicateServerOnWillAppear(request, _response =>
    {
      response = _response as CollaboEventYowapedaQuestResultAssetsResponse;

      // The background animation sits on BackGroundLayerL2 and the characters on GameLayerL1, so
      // the characters draw over it.
      backgroundAnimationView = AddView<YowapedaCyclingBackgroundAnimationView>(YowapedaCyclingBackgroundAnimationView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL2);
      backgroundAnimationView.Initialize(response.BackgroundAnimationAssetCode, response.AssetDictionary);

      miniCharacterView = AddView<YowapedaCyclingMiniCharacterView>(YowapedaCyclingMiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL1);
      miniCharacterView.Initialize(response.LeftSsAssetCode, response.RightSsAssetCode, response.AssetDictionary, () =>
      {
        completion(GameKit.ControllerTransitionStatus.Completed);
      });
    }, completion);
  }

  public override void onAppear()
  {
    ClearTransitionHistory();

    backgroundAnimationView.Play(YowapedaCyclingMiniCharacterView.CadenceLevelType.Normal);
    miniCharacterView.Play(YowapedaCyclingMiniCharacterView.CadenceLevelType.Normal);

    // Steps run in the order added, and each step receives a completion that starts the next one.
    var manager = GameKit.ActionChainManager.Create(gameObject);
    manager.Add(_completion =>
    {
      var view = PresentModalView<YowapedaQuestResultAnimationView>(YowapedaQuestResultAnimationView.Prefab);
      view.Initialize(beforeCyclingDistance, ssJewelsCount, baseAddedDistance, additionalAddedDistance, response.AnimationAssetCode, response.AssetDictionary);
      view.Play(_completion);
    });
    manager.Add(_completion =>
    {
      var touchScreenView = TouchScreenView.PresentTouchScreenView(this, _completion, LayerDefine.LayerDepth.ModalLayerL1);
      // Moves the tap prompt to the x and y of touchScreenPosition's local position.
      GameKit.PositionUtil.LocalPositionAtXY(touchScreenView.TouchScreenObject, touchScreenPosition.localPosition.x, touchScreenPosition.localPosition.y);
    });
    // The final step takes no completion. It plays the OK sound and leaves for MyPageController.
    manager.Add(() =>
    {
      CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
      AppApplication.SwitchController<MyPageController>(null, true);
    });

    manager.Execute();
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

  public class ParameterKey
  {
    /// <summary>
    /// Callers must use these constants, because the stored values must match these strings
    /// exactly.
    /// </summary>
    public static readonly string BeforeCyclingDistance = "before_cycling_distance";
    public static readonly string SsJewelsCount = "ss_jewels_count";
    public static readonly string BaseAddedDistance = "base_added_distance";
    public static readonly string AdditionalAddedDistance = "additional_added_distanse";
  }
}
