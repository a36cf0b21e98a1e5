/*
 * Shows one story chapter as a button. Initialize binds the chapter to its view model, marks it as
 * new from the user chapter, starts loading its texture and stores the click callback. A click
 * then passes the chapter back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ChapterButton : MonoBehaviour {
  [SerializeField] ChapterViewModel chapterViewModel;

  Chapter chapter;
  Action<Chapter> onClickChapter;

  // ========================================
  // Public Methods
  // ========================================

  public void Initialize(
    Chapter chapter,
    UserChapter userChapter,
    Dictionary<string, Asset> assetMap,
    Action<Chapter> onClickChapter
  ) {
    this.chapter = chapter;
    this.chapterViewModel.BindEntityToView(assetMap, chapter);
    this.chapterViewModel.SetNew(userChapter);
    this.chapterViewModel.LoadLazyTexture();
    this.onClickChapter = onClickChapter;
  }

  // ========================================
  // Button Events
  // ========================================

  public void OnClickChapter() {
    // Initialize must run before a click, because the callback is called without a null check.
    this.onClickChapter(chapter);
  }
}
