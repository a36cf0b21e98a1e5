/*
 * Shows one story node on the shooting-game story path: an icon and a road segment. The icon is
 * chosen from whether the story comes before or after the stage, whether the stage counts as read,
 * and whether the user has cleared everything. The road sprite name is built from the road
 * position plus an active suffix. The icon becomes clickable only after everything is cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ShootingGameStoryScrollViewItem : MonoBehaviour {
  const string RoadNameLeft = "img_road_left";
  const string RoadNameCenter = "img_road_main";
  const string RoadNameRight = "img_road_right";
  /// <summary>
  /// Appended to a road sprite name to get its highlighted version, for example
  /// img_road_main_active.
  /// </summary>
  const string RoadNameActive = "_active";

  public enum StoryType {
    Before,
    After
  }

  public enum RoadType {
    Left,
    Center,
    Right
  }

  public struct Settings {
    public StoryType StoryType;
    public RoadType RoadType;
  }

  [SerializeField] UITexture icon;
  [SerializeField] UISprite road;

  public  void Initialize(
    ShootingGameStage shootingGameStage,
    ShootingGameUser shootingGameUser,
    Settings settings,
    Dictionary<string, Asset> assetDictionary,
    Action onClick
  ) {
    UIUtil.TrySetTexture(icon, assetDictionary, IconAssetCode(shootingGameStage, shootingGameUser, settings));

    // road
    switch (settings.RoadType) {
      case RoadType.Left:
        // Left and right roads are pivoted toward the icon. The center road keeps the pivot it
        // already has.
        road.pivot = UIWidget.Pivot.Right;
        road.spriteName = RoadNameLeft;
        break;
      case RoadType.Center:
        road.spriteName = RoadNameCenter;
        break;
      case RoadType.Right:
        road.pivot = UIWidget.Pivot.Left;
        road.spriteName = RoadNameRight;
        break;
    }
    // A left road is always drawn active; other roads light up only once the story counts as read.
    if (IsReaded(shootingGameStage, shootingGameUser, settings) || settings.RoadType == RoadType.Left) {
      road.spriteName += RoadNameActive;
    }

    // Icons can only be clicked once the user has cleared everything; before that no touch
    // listener is added.
    if (shootingGameUser.AllCleared) {
      var listener = TouchEventListener.Get(icon.gameObject);
      listener.onClick = (GameObject _go, Vector2 _pos) => {
        if (onClick != null) {
          onClick();
        }
      };
      icon.gameObject.AddMissingComponent<ButtonEffectFunction>();
    }

    // Resizes the road widget to the chosen sprite's native size, after the active suffix has been
    // added.
    road.MakePixelPerfect();
  }

  string IconAssetCode(
    ShootingGameStage shootingGameStage,
    ShootingGameUser shootingGameUser,
    Settings settings
  ) {
    // When everything is cleared, the normal icon is shown. Otherwise a read story shows the
    // cleared icon and an unread one shows the locked icon.
    switch (settings.StoryType) {
      case StoryType.Before:
        if (shootingGameUser.AllCleared) {
          return shootingGameStage.IconBeforeStoryAssetCode;
        }
        if (IsReaded(shootingGameStage, shootingGameUser, settings)) {
          return shootingGameStage.IconBeforeStoryClearedAssetCode;
        }
        return shootingGameStage.IconBeforeStoryLockedAssetCode;
      case StoryType.After:
        if (shootingGameUser.AllCleared) {
          return shootingGameStage.IconAfterStoryAssetCode;
        }
        if (IsReaded(shootingGameStage, shootingGameUser, settings)) {
          return shootingGameStage.IconAfterStoryClearedAssetCode;
        }
        return shootingGameStage.IconAfterStoryLockedAssetCode;
      // Any other story type falls back to the normal before-story icon.
      default:
        return shootingGameStage.IconBeforeStoryAssetCode;
    }
  }

  bool IsReaded(
    ShootingGameStage shootingGameStage,
    ShootingGameUser shootingGameUser,
    Settings settings
  ) {
    // A before-story counts as read as soon as the stage can be played. An after-story needs the
    // stage to be cleared.
    if (settings.StoryType == StoryType.Before && shootingGameUser.CanPlay(shootingGameStage.Id)) {
      return true;
    }
    return shootingGameUser.IsCleared(shootingGameStage.Id);
  }

}
