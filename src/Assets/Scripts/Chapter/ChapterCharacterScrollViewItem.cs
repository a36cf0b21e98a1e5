/*
 * Fills a fixed set of chapter buttons from a list of chapter and user-chapter pairs, showing one
 * button per pair in list order and leaving the rest hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using System;
	
public class ChapterCharacterScrollViewItem : MonoBehaviour
{
	#region serialize

	[SerializeField]
	List<ChapterCharacterButton> buttons;

	#endregion

	#region register method

	public void Initialize(List<KeyValuePair<Chapter, UserChapter>> chapters, Dictionary<string, Asset> assetMap,  Action<Chapter> onClick)
	{
		// 非表示にして初期化
		this.buttons.ForEach(_button => _button.gameObject.SetActive(false));

		int index = 0;
		// Pairs beyond the button count are skipped: with 3 buttons and 5 pairs, only the first 3
		// appear, though index keeps counting.
		foreach(var kv in chapters)
		{
			if (this.buttons.Count > index)
			{
				this.buttons[index].gameObject.AddComponent<SimpleScrollDragListener>();
				this.buttons[index].Initialize(kv.Key, kv.Value, assetMap, onClick);
				this.buttons[index].gameObject.SetActive(true);
			}
			index++;
		}
	}

	#endregion
	#region public method

	#endregion

	#region event handler

	#endregion

	#region event handlers

	#endregion


}
