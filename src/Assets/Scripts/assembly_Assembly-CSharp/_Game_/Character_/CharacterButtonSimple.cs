/*
 * Simpler character button for list entries: Initialize stores the character and callback, binds
 * the view model and starts lazy asset loading, and a click returns the stored character.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterButtonSimple : MonoBehaviour
{
        [SerializeField]
        CharacterForListViewModel viewModel;

        CharacterForList character;
        System.Action<CharacterForList> onClick;

        public void Initialize(CharacterForList character, Dictionary<string, Asset> assetMap, System.Action<CharacterForList> onClick)
        {
            this.character = character;
            this.onClick = onClick;
            viewModel.BindEntityToView(assetMap, character);
            viewModel.LoadLazyAssets();
        }

        /// <summary>
        /// Relies on Initialize having set onClick; a null delegate throws when invoked.
        /// </summary>
        public void OnClickCharacter()
        {
            onClick(character);
        }
}
