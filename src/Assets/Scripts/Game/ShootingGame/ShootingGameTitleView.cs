/*
 * Shows the shooting-game title screen. It sets the title texture from an asset code, adds a touch
 * effect to the touch area, and listens for clicks on the whole layer to call onTouchScreen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ShootingGameTitleView : PlainView {
  public static GameObject Prefab {
    get { return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameTitleView"); }
  }

  [SerializeField] UITexture uiTexture;
  [SerializeField] GameObject touchScreen;

  public void Initialize(
    string assetCode,
    Dictionary<string, Asset> assetDictionary,
    Action onTouchScreen
  ) {
    UIUtil.TrySetTexture(this.uiTexture, assetDictionary, assetCode);

    NGUITools.AddMissingComponent<TouchScreenEffectFunction>(this.touchScreen);

    var touchEventListener = NGUITools.AddMissingComponent<TouchEventListener>(
      this.Layer.gameObject
    );
    touchEventListener.onClick += (GameObject _go, Vector2 _pos) => {
      if (onTouchScreen != null) {
        onTouchScreen();
        // Clearing the captured callback makes it fire only on the first touch, even if the screen
        // is touched again.
        onTouchScreen = null;
      }
    };
  }
}
