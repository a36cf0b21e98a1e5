/*
 * Fills a management journal panel. Two labels show the total count and the total time, and a
 * fixed row of character slots shows the ranking map's entries in index order. Slot i uses the
 * i-th view model with the i-th placeholder sprite and count label, so the three serialized lists
 * are read as parallel lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagementJournalView : TweenView
{
	[SerializeField]
	UILabel countLabel;
	[SerializeField]
	UILabel timeLabel;

	[SerializeField]
	List<CharacterForListViewModel> characterForListViewModels;
	[SerializeField]
	List<UISprite> nothingCharacterSprite;
	[SerializeField]
	List<UILabel> countByCharacters;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject> ("Prefabs/Management/ManagementJournalView");
		}
	}

	public Action OnClickActivityList;
	public Action OnClickStoryList;

	public void Initialize (int totalManagedCount, int totalManagedMinutes, Dictionary<int, int> characterIdManagedCountRankingMap, Dictionary<int, CharacterForList> characterMap, Dictionary<string, Asset> assetDictionary)
	{
		GameKit.UIUtil.TrySetText (
			this.countLabel,
			String.Format (AppLocalization.Dictionary.CountFormat, totalManagedCount));

		// TimeSpan.FromMinutes turns a value such as 90 into 1 hour 30 minutes before TextUtil
		// formats it.
		GameKit.UIUtil.TrySetText (
			this.timeLabel,
			TextUtil.TimeSpanFormatHMWithUnit (TimeSpan.FromMinutes (totalManagedMinutes)));

		// Slots past the end of the ranking get a hidden character view, the placeholder sprite
		// and a centered em hyphen. For example, two ranked characters and three slots fill slots
		// 0 and 1 and blank slot 2.
		int i = 0;
		foreach (CharacterForListViewModel characterView in this.characterForListViewModels) {
			if (DictionaryUtil.IsIndexInside (characterIdManagedCountRankingMap, i)) {
                
				// The key at index i is the character id. characterMap must contain it, because
				// the indexer throws KeyNotFoundException for a missing key.
				int characterId = DictionaryUtil.FindKeyByIndex (characterIdManagedCountRankingMap, i);
				characterView.BindEntityToView(assetDictionary, characterMap[characterId]);
				characterView.LoadLazyAssets ();

				GameKit.UIUtil.TrySetActive (this.nothingCharacterSprite [i], false);
				GameKit.UIUtil.TrySetText (this.countByCharacters [i], characterIdManagedCountRankingMap [characterId]);
			} else {
                
				GameKit.UIUtil.TrySetActive (characterView, false);
				GameKit.UIUtil.TrySetActive (this.nothingCharacterSprite [i], true);
				GameKit.UIUtil.TrySetText (this.countByCharacters [i], AppLocalization.Dictionary.EmHyphen);
				this.countByCharacters [i].alignment = NGUIText.Alignment.Center;
			}
			i++;
		}
	}

    /** ボタンのタップ - 依頼リストボタン **/
	public void OnClickActivityListButton ()
	{
		if (null != OnClickActivityList) {
			this.OnClickActivityList ();
		}
	}

    /** ボタンのタップ - 依頼回数ボタン **/
	public void OnClickStoryListButton ()
	{
		if (null != OnClickStoryList) {
			this.OnClickStoryList ();
		}
	}
}
