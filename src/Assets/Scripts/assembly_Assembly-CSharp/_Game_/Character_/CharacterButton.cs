/*
 * A character button: Initialize binds the character to its view model, starts lazy asset loading
 * and stores the click callback, which receives the stored character.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterButton : MonoBehaviour {

        [SerializeField]
        CharacterViewModel characterViewModel;

        Character character;

        System.Action<Character> onClick;

        public void Initialize(Character character, Dictionary<string, Asset> assetMap, System.Action<Character> onClick)
        {
            this.character = character;
            characterViewModel.BindEntityToView(assetMap, character);
            characterViewModel.LoadLazyAssets();

            this.onClick = onClick;
        }

        /// <summary>
        /// onClick stays null until Initialize runs, so a click before that throws.
        /// </summary>
        public void OnClickCharacter()
        {
            onClick(character);
        }
}
