/*
 * Animates the card icons shown during a live. It plays a staggered appear animation for each card
 * of the standby unit, then an appeal animation and an appeal-back animation for single cards.
 * Each icon is a sprite prefab placed under the node named by ObjectName.Icon inside a
 * SpriteStudio motion object. The icon is moved between the appear, appeal and back motions so it
 * follows whichever one is playing. Normal motions run on GameLayerL4 and the white appeal overlay
 * on GameLayerL5. StandByUnit and Initialize must run before PlayAppearIcons, and PlayAppearIcons
 * must have built a slot's icon before PlayAppealIcon or PlayAppealBackIcon use that index.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using System;

public class LiveCharacterAnimator : MonoBehaviour
{
  /// <summary>
  /// Root names of the motions inside liveAnimationAsset; the White variants play only on
  /// iconWhiteView, which sits above iconView.
  /// </summary>
  private class PartsRootName
  {
    public static readonly string IconAppear = "misc-icon_appear";
    public static readonly string IconAppeal = "misc-icon_attack";
    public static readonly string IconAppealBack = "misc-icon_attackBack";
    public static readonly string IconAppealWhite = "misc-icon_attack_white";
    public static readonly string IconAppealBackWhite = "misc-icon_attackBack_white";
  }

  private class ObjectName
  {
    public static readonly string Icon = "icon";
  }

  private class CallbackKey
  {
    public static readonly string ShowIcon = "show_icon";
  }

  [SerializeField]
  private List<Transform> iconPositionTransforms;
  [SerializeField]
  private UISprite iconDancePrefab;
  [SerializeField]
  private UISprite iconVocalPrefab;
  [SerializeField]
  private UISprite iconPerfPrefab;

  private Unit unit;
  private Dictionary<string, Asset> assets;
  private SsAnimationAsset liveAnimationAsset;

  /// <summary>
  /// iconView holds the appear, appeal and back motions; iconWhiteView holds only the white appeal
  /// overlay.
  /// </summary>
  private SsMotionView iconView;
  private SsMotionView iconWhiteView;
  /// <summary>
  /// Parallel lists indexed by card slot, holding each slot's appear motion object and icon object;
  /// they are filled in slot order as the appear chain runs.
  /// </summary>
  private List<GameObject> iconAnimationObjects;
  private List<GameObject> iconObjects;
  private ActionChainManager actionChainManager;

  public void Initialize(Dictionary<string, Asset> assets, SsAnimationAsset liveAnimationAsset)
  {
    this.assets = assets;
    this.liveAnimationAsset = liveAnimationAsset;

    // PlayAppearIcons replaces these views: it closes them and creates new ones.
    iconView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL4);
    iconWhiteView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL5);
    iconAnimationObjects = new List<GameObject>();
    iconObjects = new List<GameObject>();
  }

  /// <summary>
  /// The appear chain is disabled as well, because its pending steps use iconView; the icon lists
  /// are left unchanged until the next PlayAppearIcons.
  /// </summary>
  public void CloseViews()
  {
    if (iconView != null)
    {
      iconView.Close();
      iconView = null;
    }

    if (iconWhiteView != null)
    {
      iconWhiteView.Close();
      iconWhiteView = null;
    }

    if (actionChainManager != null)
    {
      actionChainManager.Disable();
    }
  }

  public void StandByUnit(Unit unit)
  {
    this.unit = unit;
  }

  /// <summary>
  /// Rebuilds the views and lists, then queues one appear step per card slot, each followed by a
  /// 0.15 second wait. For five slots the last icon starts 0.6 seconds after the first, and
  /// completion runs after the final wait.
  /// </summary>
  public void PlayAppearIcons(Action completion = null)
  {
    CloseViews();

    iconView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL4);
    iconWhiteView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.GameLayerL5);
    iconAnimationObjects = new List<GameObject>();
    iconObjects = new List<GameObject>();

    actionChainManager = ActionChainManager.Create(gameObject);
    var appearPrefab = liveAnimationAsset.GetRootPrefab(PartsRootName.IconAppear);

    for (var i = 0; i < UnitConstants.CardsCount; i++)
    {
      // Position, idol type and texture are read here, outside the lambda, so each queued step
      // uses its own slot's values rather than the shared loop variable i.
      var position = iconPositionTransforms[i].localPosition;
      var idolType = unit.UserCards[i].IdolType;
      // assets must contain the card's icon asset code, or the dictionary indexer throws
      // KeyNotFoundException.
      var iconTexture = assets[unit.UserCards[i].CardCharacterIconTextureAssetCode].GetMainAsset<Texture2D>();

      actionChainManager.Add(() =>
      {
        var iconAppearGameObject = iconView.PlayOnce(appearPrefab, position, false, _go =>
        {
        });

        iconAnimationObjects.Add(iconAppearGameObject);
        var nameObjectMap = iconAppearGameObject.GetNameObjectMap();
        // The icon prefab for the idol type is instantiated under the motion's icon node so that
        // it moves with the appear animation.
        var iconPrefab = GameObjectUtil.CreateGameObject(GetIconPrefab(idolType), nameObjectMap[ObjectName.Icon]);

        if (iconTexture != null)
        {
          iconPrefab.GetComponentInChildren<UITexture>().SetTexture(iconTexture);
        }

        iconObjects.Add(iconPrefab);
      });

      actionChainManager.Wait(0.15f);
    }

    actionChainManager.Add(completion);
    actionChainManager.Execute();
  }

  /// <summary>
  /// Hides the slot's appear motion and plays the appeal motion in its place, moving the icon into
  /// it. The white overlay plays at the same position on the upper layer.
  /// </summary>
  public void PlayAppealIcon(int index, Action completion)
  {
    iconAnimationObjects[index].gameObject.SetActive(false);
    var prefab = liveAnimationAsset.GetRootPrefab(PartsRootName.IconAppeal);
    var gameObject = iconView.PlayOnce(prefab, iconPositionTransforms[index].localPosition, false, _go =>
    {
      iconObjects[index].gameObject.SetActive(false);
      // The icon is moved back under this animator before _go is destroyed; otherwise Destroy
      // would remove the icon too, and iconObjects[index] would refer to a destroyed object.
      GameObjectUtil.BelongToParentGameObject(iconObjects[index], this.gameObject);
      UnityEngine.Object.Destroy(_go);

      if (completion != null)
      {
        completion();
      }
    });
    var nameObjectMap = gameObject.GetNameObjectMap();
    GameObjectUtil.BelongToParentGameObject(iconObjects[index], nameObjectMap[ObjectName.Icon]);

    var prefabWhite = liveAnimationAsset.GetRootPrefab(PartsRootName.IconAppealWhite);
    iconWhiteView.PlayOnce(prefabWhite, iconPositionTransforms[index].localPosition, true, _go =>
    {
    });

    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Spin);
  }

  /// <summary>
  /// Reverses PlayAppealIcon. The icon rides the back motion and is shown when that motion fires
  /// show_icon. When the motion finishes, the slot's appear motion is reactivated and takes the
  /// icon back before _go is destroyed.
  /// </summary>
  public void PlayAppealBackIcon(int index, Action completion)
  {
    var prefab = liveAnimationAsset.GetRootPrefab(PartsRootName.IconAppealBack);

    var gameObject = iconView.PlayOnce(prefab, iconPositionTransforms[index].localPosition, false, _go =>
    {
      iconAnimationObjects[index].gameObject.SetActive(true);
      var nameObjectMap = iconAnimationObjects[index].GetNameObjectMap();
      GameObjectUtil.BelongToParentGameObject(iconObjects[index], nameObjectMap[ObjectName.Icon]);
      UnityEngine.Object.Destroy(_go);

      if (completion != null)
      {
        completion();
      }
    });
    var nameObjectMap2 = gameObject.GetNameObjectMap();
    GameObjectUtil.BelongToParentGameObject(iconObjects[index], nameObjectMap2[ObjectName.Icon]);

    var callback = new Dictionary<string, Action>();
    callback.Add(CallbackKey.ShowIcon, () =>
    {
      iconObjects[index].gameObject.SetActive(true);
    });
    gameObject.SetCallBack(callback);
  }

  /// <summary>
  /// Returns null for any idol type other than the three handled here.
  /// </summary>
  private GameObject GetIconPrefab(IdolType idolType)
  {
    switch (idolType)
    {
      case IdolType.Dance:
        return iconDancePrefab.gameObject;

      case IdolType.Vocal:
        return iconVocalPrefab.gameObject;

      case IdolType.Perf:
        return iconPerfPrefab.gameObject;
    }

    return null;
  }
}
