/*
 * Shows one chapter's character button: Initialize fills the chapter view model, its new mark and
 * a lazily loaded texture, and looks up the character name by character id. It also stores the
 * chapter and the callback, so a click reports that chapter back.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using System;

public class ChapterCharacterButton : MonoBehaviour
{
	#region serialize

	[SerializeField]
	ChapterViewModel chapterViewModel;
	[SerializeField]
	UILabel characterName;

	#endregion

	#region field

	Chapter chapter;
	Action<Chapter> onClickChapter;

	#endregion
	#region register method

	public void Initialize(Chapter chapter, UserChapter userChapter, Dictionary<string, Asset> assetMap, Action<Chapter> onClickChapter)
	{
		this.chapter = chapter;
		this.chapterViewModel.BindEntityToView(assetMap, chapter);
		this.chapterViewModel.SetNew(userChapter);
		this.chapterViewModel.LoadLazyTexture();
		UIUtil.TrySetText(this.characterName, SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(chapter.CharacterId));
		this.onClickChapter = onClickChapter;

	}

	#endregion

	#region event handler

	public void OnClickCharacter()
	{
		// Relies on Initialize having stored the callback; it passes the chapter from the latest
		// Initialize call.
		this.onClickChapter(chapter);
	}


	#endregion


}
