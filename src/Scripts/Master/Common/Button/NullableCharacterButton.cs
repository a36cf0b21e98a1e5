/*
 * Character slot button that shows the character's view, or a placeholder object when the slot is
 * empty. It passes the current character, which may be null, to the click action.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class NullableCharacterButton : MonoBehaviour
{
	public CharacterForList Character
	{
		get { return character; }
		// A non-null value rebinds the view using the asset map from Initialize, so Initialize
		// must run before any character is assigned.
		set
		{
			character = value;
			if (character != null)
			{
				viewModel.BindEntityToView(assetMap, character);
				viewModel.LoadLazyAssets();
				UIUtil.TrySetActive(viewModel, true);
				UIUtil.TrySetActive(characterNotExists, false);
			}
			else
			{
				UIUtil.TrySetActive(viewModel, false);
				UIUtil.TrySetActive(characterNotExists, true);
			}
		}
	}

	[SerializeField]
	CharacterForListViewModel viewModel;
	[SerializeField]
	GameObject characterNotExists;

	CharacterForList character;
	Dictionary<string, Asset> assetMap;
	Action<CharacterForList> onClick;

	public void Initialize(Dictionary<string, Asset> assetMap, Action<CharacterForList> onClick)
	{
		this.assetMap = assetMap;
		this.onClick = onClick;
		// Starts empty, which shows the placeholder.
		Character = null;
	}

	public void OnClickCharacter()
	{
		// onClick must be set by Initialize first, since it is invoked without a check.
		onClick(character);
	}
}
