/*
 * Shows one chapter category with a fixed set of chapter buttons. All buttons are hidden first.
 * Then the user chapter entries fill buttons by position, in the dictionary's enumeration order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ChapterCategoryScrollViewItem : MonoBehaviour {
  public static GameObject Prefab {
    get { return Resources.Load<GameObject>("Prefabs/Story/ChapterCategoryScrollViewItem"); }
  }
  public ChapterButton FirstChapter {
    get {
      // Throws if the prefab has no chapter buttons.
      return chapterButtons[0];
    }
  }

  [SerializeField] ChapterCategoryViewModel chapterCategoryViewModel; 
  [SerializeField] List<ChapterButton> chapterButtons;

  public void Initialize(
    ChapterCategory category,
    Dictionary<Chapter, UserChapter> userChapterMap,
    Dictionary<string, Asset> assetDictionary,
    Action<Chapter> onClickChapter
  ) {
    // Hiding all buttons first makes buttons left over from earlier data disappear when fewer
    // chapters are shown.
    foreach (var chapterButton in chapterButtons) {
      UIUtil.TrySetActive(chapterButton, false);
    }
    chapterCategoryViewModel.BindEntityToView(assetDictionary, category);

    int buttonIndex = 0;
    foreach (var kv in userChapterMap) {
      UserChapter userChapter = kv.Value;
      // The index advances for every entry, so an entry with a null user chapter leaves its button
      // hidden. Entries beyond the button count are dropped.
      if (ListUtil.IsIndexInside(chapterButtons, buttonIndex) && userChapter != null) {
        ChapterButton chapterButton = chapterButtons[buttonIndex];
        UIUtil.TrySetActive(chapterButton, true);
        chapterButton.Initialize(kv.Key, userChapter, assetDictionary, onClickChapter);
      }
      ++buttonIndex;
    }
  }
}
