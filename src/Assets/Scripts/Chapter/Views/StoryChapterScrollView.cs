/*
 * Builds a centering chapter list. Initialize keeps only chapters that have a user record, orders
 * them by OrderNum and creates one item per chapter with its view model and click callback. It
 * then hands the widgets and a chosen center widget to the scroll view. Each frame, Update shows
 * or hides each item's contents by how far the item sits from the parent's origin, which drives
 * each item's texture loading and unloading.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using System;
	
public class StoryChapterScrollView : MonoBehaviour
{
	#region serialize

	[SerializeField]
	LimitedCenteringScrollView scrollView;

	[SerializeField]
	ChapterScrollViewItem itemPrefab;

	[SerializeField]
	float visibleWidth;

	#endregion

	#region field

	List<ChapterScrollViewItem> items;

	#endregion

	#region register method

	public void Initialize(Dictionary<Chapter, UserChapter> userChapterMap, Dictionary<string, Asset> assetDictionary, Action<Chapter> onClickChapter, int? focusedChapterId = null)
	{
		var chapters = new List<Chapter>();
		this.items = new List<ChapterScrollViewItem>();
		var widgets = new List<UIWidget>();

		foreach (var kv in userChapterMap)
		{
			// Chapters whose user record is null are dropped here, so they get no item at all.
			if (kv.Value != null)
			{
				chapters.Add(kv.Key);
			}	
		}

		chapters.Sort((chapter1, chapter2) =>
		{
			return chapter1.OrderNum.CompareTo(chapter2.OrderNum);
		});

		UIWidget centerWidget = null;
		foreach(var chapter in chapters)
		{
			var userChapter = userChapterMap[chapter];
			var gameObject = GameObjectUtil.CreateGameObject(this.itemPrefab.gameObject, this.gameObject);
			var scrollItem = gameObject.GetComponent<ChapterScrollViewItem>();
			var widget = scrollItem.GetComponent<UIWidget>();
			scrollItem.Initialize(assetDictionary, chapter.TitleTextureAssetCode);

			var viewPresenter = ComponentUtil.GetComponent<ChapterViewModel>(gameObject);
			viewPresenter.BindEntityToView(assetDictionary, chapter);
			viewPresenter.SetNew(userChapter);
			if (userChapter != null)
			{
				var tappedChapter = chapter;
				scrollItem.onClick = delegate (ScrollViewItem _tappedItem)
				{
					onClickChapter(tappedChapter);
				};
			}

			items.Add(scrollItem);
			widgets.Add(widget);

			// A chapter matching focusedChapterId always takes the center, even after an earlier
			// pick. Otherwise the first unread chapter in order does, since later ones see
			// centerWidget already set. With no focus id the comparison is false.
			if ((focusedChapterId == chapter.Id && focusedChapterId.HasValue) || (!userChapterMap[chapter].Readed && centerWidget == null))
			{
				centerWidget = widget;
			}
		}

		this.scrollView.Initialize(widgets, centerWidget);
	}

	#endregion

	#region public method

	public ChapterScrollViewItem CurrentCenterItem
	{
		get
		{
			return this.scrollView.CurrentCenterItem.GetComponent<ChapterScrollViewItem>();
		}
	}

	#endregion

	#region event handler

	void Update()
	{
		if (this.items != null)
		{
			//表示範囲を超えたらItemを非表示にする
			Transform scrollViewTransform = scrollView.transform;
			Transform parentTransform = scrollViewTransform.parent;

			items.ForEach(_item =>
			{
				Vector3 worldPos = scrollViewTransform.TransformPoint(_item.transform.localPosition);
				Vector3 relativePos = parentTransform.InverseTransformPoint(worldPos);
				// Contents show while within half of visibleWidth on x: with visibleWidth 600, an
				// item at x = 250 is shown and one at 320 is hidden.
				bool visibleContents = Mathf.Abs(relativePos.x) < this.visibleWidth * 0.5f;
				_item.SetContentsVisible(visibleContents);
			});
		}
	}

	#endregion

	#region event handlers

	#endregion


}
