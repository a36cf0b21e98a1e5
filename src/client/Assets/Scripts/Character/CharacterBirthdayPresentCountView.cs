/*
 * Popup showing a character's birthday present count. Initialize binds the character view model
 * and fills the header and message from localized format strings: the header with the character
 * name, the message with the name and the count.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterBirthdayPresentCountView : TweenView
{
	#region serialize

	[SerializeField]
	CharacterViewModel characterViewModel;
	[SerializeField]
	UILabel header;
	[SerializeField]
	UILabel message;

	#endregion

	#region field

	#endregion

	#region register method

	public void Initialize(Character character, int birthdayPresentCount, Dictionary<string, Asset> assetDictionary)
	{
		characterViewModel.BindEntityToView(assetDictionary, character);
		UIUtil.TrySetText(header, string.Format(AppLocalization.Dictionary.BirthDayPresentTitleFormat, character.Name));
		UIUtil.TrySetText(message, string.Format(AppLocalization.Dictionary.BirthDayPresentCountMessageFormat, character.Name, birthdayPresentCount));
	}

	#endregion

	#region apit

	#endregion

	#region query



	#endregion

	#region event handlers


	#endregion

	#region private methods
	#endregion

	#region public methods

	public static GameObject Prefab
	{
		get
		{
			// Loads the prefab from Resources on each access rather than caching it.
			return Resources.Load<GameObject>("Prefabs/Character/CharacterBirthdayPresentCountView");
		}
	}

	#endregion
}
