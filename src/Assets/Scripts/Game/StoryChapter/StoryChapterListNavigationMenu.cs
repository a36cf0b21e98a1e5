/*
 * Drives the story chapter list's tab menu: main, event, character, gacha and character stills.
 * Initialize stores the five click callbacks, builds the button list, wires each button's
 * selection and highlights the starting tab. Pressing a tab highlights it yellow, turns the others
 * white and calls its callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class StoryChapterListNavigationMenu : MonoBehaviour {
  public enum Menu {
    /// <summary>
    /// The values are explicit, and CharacterStill is 9, not 5.
    /// </summary>
    Main = 1,
    Event = 2,
    Character = 3,
    Gacha = 4,
    CharacterStill = 9
  }

  [SerializeField] NavigationButton mainStoryButton;
  [SerializeField] NavigationButton eventStoryButton;
  [SerializeField] NavigationButton characterStoryButton;
  [SerializeField] NavigationButton gachaStoryButton;
  [SerializeField] NavigationButton characterStillButton;

  System.Action onClickMain;
  System.Action onClickEvent;
  System.Action onClickCharacter;
  System.Action onClickGacha;
  System.Action onClickCharacterStill;

  List<NavigationButton> buttons;

  // ========================================
  // Public Methods
  // ========================================

  public void Initialize(
    Action onClickMain,
    Action onClickEvent,
    Action onClickCharacter,
    Action onClickGacha,
    Action onClickCharacterStill,
    Story.StoryType storyType
  ) {
    // Maps a story type to its tab. An unknown type logs an error and falls back to Main.
    Menu menu = Menu.Main;
    switch (storyType) {
      case Story.StoryType.Main:
        menu = Menu.Main;
        break;
      case Story.StoryType.Event:
        menu = Menu.Event;
        break;
      case Story.StoryType.Character:
        menu = Menu.Character;
        break;
      case Story.StoryType.Gacha:
        menu = Menu.Gacha;
        break;
      // No story type maps to the character-still tab, so it can only be chosen through the Menu
      // overload.
      default:
        LogUtil.LogError("Invalid StoryType: " + storyType);
        break;
    }
    Initialize(
      onClickMain,
      onClickEvent,
      onClickCharacter,
      onClickGacha,
      onClickCharacterStill,
      menu
    );
  }

  public void Initialize(
    Action onClickMain,
    Action onClickEvent,
    Action onClickCharacter,
    Action onClickGacha,
    Action onClickCharacterStill,
    Menu selectedMenu
  ) {
    this.onClickMain = onClickMain;
    this.onClickEvent = onClickEvent;
    this.onClickCharacter = onClickCharacter;
    this.onClickGacha = onClickGacha;
    this.onClickCharacterStill = onClickCharacterStill;
    // The button list must be built before SelectButton runs, because SelectButton loops over it.
    Initialize();
    switch (selectedMenu) {
      case Menu.Main:
        SelectButton(mainStoryButton);
        break;
      case Menu.Event:
        SelectButton(eventStoryButton);
        break;
      case Menu.Character:
        SelectButton(characterStoryButton);
        break;
      case Menu.Gacha:
        SelectButton(gachaStoryButton);
        break;
      // Any value that is not one of the first four tabs selects the character-still tab.
      default:
        SelectButton(characterStillButton);
        break;
      }
  }

  /// <summary>
  /// Rebuilds the button list and replaces each button's selection handler, so calling Initialize
  /// again does not stack handlers.
  /// </summary>
  void Initialize() {
    this.buttons = new List<NavigationButton>() {
      mainStoryButton,
      eventStoryButton,
      characterStoryButton,
      gachaStoryButton,
      characterStillButton
    };

    // Each handler highlights its tab before calling its callback.
    mainStoryButton.OnSelected = () => {
      SelectButton(mainStoryButton);
      OnClickMain();
    };
    eventStoryButton.OnSelected = () => {
      SelectButton(eventStoryButton);
      OnClickEvent();
    };
    characterStoryButton.OnSelected = () => {
      SelectButton(characterStoryButton);
      OnClickCharacter();
    };
    gachaStoryButton.OnSelected = () => {
      SelectButton(gachaStoryButton);
      OnClickGacha();
    };
    characterStillButton.OnSelected = () => {
      SelectButton(characterStillButton);
      OnClickCharacterStill();
    };
  }

  /// <summary>
  /// Exactly one button ends up yellow when the given button is in the list, and all buttons turn
  /// white when it is not.
  /// </summary>
  void SelectButton(NavigationButton selectedButton) {
    foreach (var button in buttons) {
      if (button == selectedButton) {
        button.ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
      } else {
        button.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
      }
    }
  }

  /// <summary>
  /// These handlers call the stored callbacks without null checks, so every callback passed to
  /// Initialize must be set.
  /// </summary>
  public void OnClickMain() {
    this.onClickMain();
  }

  public void OnClickEvent() {
    this.onClickEvent();
  }

  public void OnClickCharacter() {
    this.onClickCharacter();
  }

  public void OnClickGacha() {
    this.onClickGacha();
  }

  public void OnClickCharacterStill() {
    this.onClickCharacterStill();
  }

}
