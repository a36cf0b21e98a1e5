/*
 * Shows one character as a button. Initialize binds the character to its view model, starts
 * loading its assets, sets the label from the character name catalog by id and stores the click
 * callback. A click then passes the character back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class StillCharacterButton : MonoBehaviour {
  [SerializeField] CharacterViewModel characterViewModel;
  [SerializeField] UILabel characterName;

  Character character;
  Action<Character> onClickCharacter;

  // ========================================
  // Public Methods
  // ========================================

  public void Initialize(
    Character character,
    Dictionary<string, Asset> assetMap,
    Action<Character> onClickCharacter
  ) {
    this.character = character;
    this.characterViewModel.BindEntityToView(assetMap, character);
    this.characterViewModel.LoadLazyAssets();
    UIUtil.TrySetText(
      this.characterName,
      SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(character.Id)
    );
    this.onClickCharacter = onClickCharacter;
  }

  // ========================================
  // Button Events
  // ========================================

  public void OnClickCharacter() {
    // The callback is called without a null check, so Initialize must have run first.
    this.onClickCharacter(character);
  }
}
