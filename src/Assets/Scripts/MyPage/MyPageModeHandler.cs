/*
 * Switches the My Page screen between an info layout and a character layout by turning
 * TurnFunction panels, tweening characterUI along x and moving room characters through their
 * RoomCharacterHelper instances. Initialize must run first to store both helpers and put the
 * screen in InfoMode. ChangeMode then plays a two-phase transition. LoadSecondCharacter and
 * UnloadSecondCharacter slide a second character in or out, and re-place the first one when the
 * character layout is showing. ChangeCharacterMessageWindow keeps the one- and two-character
 * message windows exclusive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class MyPageModeHandler : MonoBehaviour
{
  private enum MessageWindowType
  {
    OneCharacter,
    TwoCharacters
  }

  public enum UIMode
  {
    InfoMode,
    CharacterMode
  }

  public UIMode CurrentMode { get; private set; }

  [SerializeField]
  private TurnFunction infoModeLeftUI = null;

  [SerializeField]
  private TurnFunction infoModeRightUI = null;

  [SerializeField]
  private TurnFunction characterModeLeftUI = null;

  [SerializeField]
  private TurnFunction characterModeRightUI = null;

  [SerializeField]
  private TurnFunction characterModeLeftSubMenu = null;

  [SerializeField]
  private UISprite characterModeLeftSubMenuSprite = null;

  [SerializeField]
  private UIWidget characterUI = null;

  [SerializeField]
  private Transform infoModePosition = null;

  [SerializeField]
  private Transform characterModePosition = null;

  [SerializeField]
  private Transform characterModeWithSecondPosition = null;

  [SerializeField]
  private Transform secondCharacterDisappearedPosition = null;

  [SerializeField]
  private Transform secondCharacterAppearedPosition = null;

  [SerializeField]
  private TurnFunction secondCharacterUI = null;

  [SerializeField]
  private TurnFunction characterMessageUI = null;

  [SerializeField]
  private UIWidget oneCharacterMessageWindow = null;

  [SerializeField]
  private UIWidget twoCharactersMessageWindow = null;

  /// <summary>
  /// transitionDuration drives the panel turns, the first character's moves and the characterUI
  /// tween; secondCharacterTransitionDuration only times the second character's slides.
  /// </summary>
  [SerializeField]
  private float transitionDuration = 0.0f;

  [SerializeField]
  private float secondCharacterTransitionDuration = 0.0f;

  /// <summary>
  /// Non-null once a ChangeMode transition has been built; while it is set, further ChangeMode
  /// calls only run their completion and return.
  /// </summary>
  private ActionChainManager transitionActionChain = null;

  private RoomCharacterHelper firstCharacterHelper = null;

  private RoomCharacterHelper secondCharacterHelper = null;

  private static readonly string menuBackgroundOpen = "9s_story_menu_open";

  private static readonly string menuBackgroundClosed = "9s_story_menu_closed";

  private void Awake()
  {
    // Copies the serialized duration into five of the panels; characterModeLeftSubMenu and
    // secondCharacterUI keep whatever Duration they already have.
    infoModeLeftUI.Duration = transitionDuration;
    infoModeRightUI.Duration = transitionDuration;
    characterModeLeftUI.Duration = transitionDuration;
    characterModeRightUI.Duration = transitionDuration;
    characterMessageUI.Duration = transitionDuration;
  }

  public void Initialize(RoomCharacterHelper firstCharacterHelper, RoomCharacterHelper secondCharacterHelper)
  {
    CurrentMode = UIMode.InfoMode;
    this.firstCharacterHelper = firstCharacterHelper;
    this.secondCharacterHelper = secondCharacterHelper;

    infoModeLeftUI.Initialize();
    infoModeRightUI.Initialize();
    characterModeLeftUI.Initialize();
    characterModeRightUI.Initialize();
    characterModeLeftSubMenu.Initialize();
    // Keeps the sub-menu background in step with its turn state: Src shows the closed sprite and
    // Dest the open one. The closed sprite is also set directly below, so it matches before any
    // turn is reported.
    characterModeLeftSubMenu.OnTurned = (_positionType) => {
      switch (_positionType) {
        case TurnFunction.PositionType.Src:
          characterModeLeftSubMenuSprite.SetSprite(menuBackgroundClosed);
          break;
        case TurnFunction.PositionType.Dest:
          characterModeLeftSubMenuSprite.SetSprite(menuBackgroundOpen);
          break;
      }
    };
    characterModeLeftSubMenuSprite.SetSprite(menuBackgroundClosed);
    secondCharacterUI.Initialize();
    characterMessageUI.Initialize();

    ChangeCharacterMessageWindow(MessageWindowType.OneCharacter);
  }

  public void LoadSecondCharacter(RoomCharacterHelper.Settings characterSettings, Dictionary<string, Asset> assetDictionary, Action completion)
  {
    // Without settings no second character is loaded, and completion runs at once so the caller
    // can continue.
    if (characterSettings == null)
    {
      if (completion != null) {
        completion();
      }
      return;
    }

    var secondCharacterChainManager = ActionChainManager.Create(gameObject);
    // An already loaded second character slides out first; this must come before Load, which calls
    // Unload and closes the current Live2D view.
    if (secondCharacterHelper.IsLoaded)
    {
      secondCharacterChainManager.Add((_completion) =>
      {
        secondCharacterHelper.Move(secondCharacterDisappearedPosition.localPosition.x, secondCharacterTransitionDuration, _completion);
      });
    }
    // Each step that receives _completion passes it to the helper, so the chain moves on when the
    // helper's load or show reports back.
    secondCharacterChainManager.Add((_completion) => secondCharacterHelper.Load(characterSettings, assetDictionary, _completion));
    secondCharacterChainManager.Add((_completion) => secondCharacterHelper.Show(_completion));
    secondCharacterChainManager.Add(() => secondCharacterHelper.PlayIdleMotion());

    // Mode is checked when the chain is built, not when it runs. In CharacterMode the first
    // character and characterUI shift to the with-second position, and the newcomer slides to its
    // appeared position and speaks without voice. The two-character window is then shown.
    if (CurrentMode == UIMode.CharacterMode)
    {
      secondCharacterChainManager.Add(() => {
        firstCharacterHelper.Move(characterModeWithSecondPosition.localPosition.x, transitionDuration, null);
        TweenX.Add(characterUI.gameObject, transitionDuration, characterModeWithSecondPosition.localPosition.x);
        secondCharacterHelper.Move(secondCharacterAppearedPosition.localPosition.x, secondCharacterTransitionDuration, null);
        secondCharacterHelper.Talk(isForce: true, isWithVoice: false);
        ChangeCharacterMessageWindow(MessageWindowType.TwoCharacters);
      });
    }

    secondCharacterChainManager.Add(() => {
      if (completion != null) {
        completion();
      }
    });

    secondCharacterChainManager.Execute();
  }

  public void UnloadSecondCharacter(Action completion)
  {
    // Nothing to remove, so completion runs at once.
    if (!secondCharacterHelper.IsLoaded) {
      if (completion != null) {
        completion();
      }
      return;
    }

    // In CharacterMode the first character returns to the single-character position and takes over
    // the one-character window while the second one slides away at the same time.
    if (CurrentMode == UIMode.CharacterMode)
    {
      firstCharacterHelper.Move(characterModePosition.localPosition.x, transitionDuration, null);
      TweenX.Add(characterUI.gameObject, transitionDuration, characterModePosition.localPosition.x);
      firstCharacterHelper.Talk(isForce: true, isWithVoice: false);
      ChangeCharacterMessageWindow(MessageWindowType.OneCharacter);
    }

    // Unload and completion wait until the move to secondCharacterDisappearedPosition has ended.
    secondCharacterHelper.Move(secondCharacterDisappearedPosition.localPosition.x, secondCharacterTransitionDuration, () => {
      secondCharacterHelper.Unload();
      if (completion != null){
        completion();
      }
    });
  }

  public void ChangeMode(UIMode uiMode, Action completion)
  {
    if (transitionActionChain != null) {
      if (completion != null) {
        completion();
      }
      return;
    }

    // CurrentMode changes before the chain runs, so both switches below and any OnClickChangeMode
    // already see the target mode.
    CurrentMode = uiMode;

    transitionActionChain = ActionChainManager.Create(gameObject);

    // First phase, leaving the old layout. For InfoMode the character panels and sub-menu turn
    // back to Src, the first character speaks alone and any second character slides out. For
    // CharacterMode the info panels and message UI turn to Dest, and the characters move to the
    // one- or two-character positions.
    switch (CurrentMode)
    {
      case UIMode.InfoMode:
        transitionActionChain.Add(() => {
          characterModeLeftUI.TurnSrc();
          characterModeRightUI.TurnSrc();
          characterModeLeftSubMenu.TurnSrc();
          firstCharacterHelper.Talk(true, false);
          ChangeCharacterMessageWindow(MessageWindowType.OneCharacter);

          if (secondCharacterHelper.IsLoaded) {
            secondCharacterHelper.Move(secondCharacterDisappearedPosition.localPosition.x, secondCharacterTransitionDuration, null);
          }
        });
        break;
      case UIMode.CharacterMode:
        transitionActionChain.Add(() => {
          infoModeLeftUI.TurnDest();
          infoModeRightUI.TurnDest();
          characterMessageUI.TurnDest();

          if (secondCharacterHelper.IsLoaded) {
            firstCharacterHelper.Move(characterModeWithSecondPosition.localPosition.x, transitionDuration, null);
            TweenX.Add(characterUI.gameObject, transitionDuration, characterModeWithSecondPosition.localPosition.x);
            secondCharacterHelper.Move(secondCharacterAppearedPosition.localPosition.x, secondCharacterTransitionDuration, null);
          } else {
            firstCharacterHelper.Move(characterModePosition.localPosition.x, transitionDuration, null);
            TweenX.Add(characterUI.gameObject, transitionDuration, characterModePosition.localPosition.x);
          }
        });
        break;
    }

    // Separates the phases by transitionDuration, the same duration the panel turns and the first
    // character's moves use.
    transitionActionChain.Wait(transitionDuration);

    // Second phase, entering the new layout. InfoMode turns the info panels back to Src and moves
    // the first character and characterUI to the info position. CharacterMode turns the character
    // panels to Dest and, when a second character is loaded, lets it speak and switches to the
    // two-character window.
    switch (CurrentMode)
    {
      case UIMode.InfoMode:
        transitionActionChain.Add(() => {
          infoModeLeftUI.TurnSrc();
          infoModeRightUI.TurnSrc();
          characterMessageUI.TurnSrc();
          firstCharacterHelper.Move(infoModePosition.localPosition.x, transitionDuration, null);
          TweenX.Add(characterUI.gameObject, transitionDuration, infoModePosition.localPosition.x);
        });
        break;
      case UIMode.CharacterMode:
        transitionActionChain.Add(() => {
          characterModeLeftUI.TurnDest();
          characterModeRightUI.TurnDest();

          if (secondCharacterHelper.IsLoaded) {
            secondCharacterHelper.Talk(true, false);
            ChangeCharacterMessageWindow(MessageWindowType.TwoCharacters);
          }
        });
        break;
    }

    transitionActionChain.Wait(transitionDuration);

    transitionActionChain.Add(() => {
      if (completion != null)
      {
        completion();
      }
    });

    transitionActionChain.Execute();
  }

  private void ChangeCharacterMessageWindow(MessageWindowType messageWindowType)
  {
    // Activates one window and deactivates the other, so the two never show together.
    switch (messageWindowType)
    {
      case MessageWindowType.OneCharacter:
        oneCharacterMessageWindow.TrySetActive(true);
        twoCharactersMessageWindow.TrySetActive(false);
        break;
      case MessageWindowType.TwoCharacters:
        oneCharacterMessageWindow.TrySetActive(false);
        twoCharactersMessageWindow.TrySetActive(true);
        break;
    }
  }

  public void OnClickChangeMode()
  {
    // Toggles to the other mode with no completion; ChangeMode ignores the click while a
    // transition chain is set.
    switch (CurrentMode)
    {
      case UIMode.InfoMode:
        ChangeMode(UIMode.CharacterMode, null);
        break;
      case UIMode.CharacterMode:
        ChangeMode(UIMode.InfoMode, null);
        break;
    }
  }
}
