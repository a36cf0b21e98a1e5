/*
 * Lays out ScrollViewItem objects in one line inside an NGUI UIScrollView and pages between them.
 * Initialize reparents the items under the scroll view, destroys old items that the new list does
 * not reuse, and restores the scroll position recorded on the first call. Positions come from the
 * panel's clip region: horizontally the first item's center sits at the view center, and
 * vertically it sits half the item's height below the top edge. CurrentCenterIndex finds the item
 * nearest that reference point. Paging moves the scroll view by the offset that brings the
 * neighbouring item onto it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// NGUI の UIScrollView に ScrollViewItem を一列に並べるスクロールビュー
	/// 横スクロールでは先頭の項目を中央に、縦スクロールでは先頭の項目を上端に置き、項目単位でページ送りする
	/// </summary>
	public class GKUIScrollView : MonoBehaviour
	{
		[SerializeField] private GameObject scrollViewItemPrefab;
		[SerializeField] private UIScrollView scrollView;

		/// <summary>
		/// Set by the first ResetScrollPosition that finds a panel. From then on, originPosition
		/// and originClipOffset are what every later Initialize restores.
		/// </summary>
		private bool hasOrigin;
		private Vector3 originPosition;
		private Vector2 originClipOffset;

		/// <summary>項目のプレハブ (呼び出し側が生成して Initialize に渡す)</summary>
		public GameObject ScrollViewItemPrefab
		{
			get { return scrollViewItemPrefab; }
		}

		/// <summary>並べている項目</summary>
		public List<ScrollViewItem> ScrollViewItems { get; private set; }

		/// <summary>表示領域の基準位置 (横スクロールは中央、縦スクロールは上端) に最も近い項目</summary>
		public ScrollViewItem CurrentCenterItem
		{
			get
			{
				int index = CurrentCenterIndex();
				// -1 covers a missing list, an empty list, and a list of only null entries.
				return (index < 0) ? null : ScrollViewItems[index];
			}
		}

		public UIScrollView GetScrollView()
		{
			if (scrollView == null)
			{
				scrollView = GetComponentInChildren<UIScrollView>();
			}
			return scrollView;
		}

		/// <summary>
		/// 項目をスクロールビューの下に並べ、スクロール位置を最初に戻す
		/// </summary>
		/// <param name="items">項目</param>
		/// <param name="margin">項目の間隔</param>
		public void Initialize(List<ScrollViewItem> items, int margin = 0)
		{
			var view = GetScrollView();
			var content = (view != null) ? view.transform : transform;
			// Must run before ScrollViewItems is replaced, because it compares the old list with
			// the new one.
			RemoveOldItems(items);
			ScrollViewItems = items;
			// On the first call this only records the starting position.
			ResetScrollPosition();
			if (items == null)
			{
				return;
			}

			var center = ViewCenter();
			bool vertical = IsVertical();
			float offset = 0f;
			float previousSize = 0f;
			for (int i = 0; i < items.Count; i++)
			{
				var item = items[i];
				if (item == null)
				{
					continue;
				}
				item.transform.SetParent(content, false);
				// Vertical lists space items by their UIWidget height, and horizontal lists by
				// ItemWidth.
				float size = vertical ? ItemHeight(item) : item.ItemWidth;
				if (i == 0)
				{
					// Example: a 400-high panel and a 100-high first item give an offset of 150,
					// so the item's top meets the top edge.
					offset = vertical ? (ViewHeight() - size) * 0.5f : 0f;
				}
				else
				{
					// Neighbouring centers are half of each size plus the margin apart. Widths 200
					// and 100 with margin 10 put the second item 160 further along. Vertical lists
					// grow downward.
					offset += (vertical ? -1f : 1f) * ((previousSize + size) * 0.5f + margin);
				}
				previousSize = size;
				// The item's own z is kept.
				var z = item.transform.localPosition.z;
				item.transform.localPosition = vertical
					? new Vector3(center.x, center.y + offset, z)
					: new Vector3(center.x + offset, center.y, z);
			}
		}

		public void PagingPrevious()
		{
			MoveToItem(CurrentCenterIndex() - 1);
		}

		public void PagingNext()
		{
			MoveToItem(CurrentCenterIndex() + 1);
		}

		public bool HasPreviousPage()
		{
			return CurrentCenterIndex() > 0;
		}

		public bool HasNextPage()
		{
			int index = CurrentCenterIndex();
			// Also false when no item is found.
			return index >= 0 && index < ScrollViewItems.Count - 1;
		}

		private int CurrentCenterIndex()
		{
			if (ScrollViewItems == null || ScrollViewItems.Count == 0)
			{
				return -1;
			}
			var center = ViewCenter();
			bool vertical = IsVertical();
			int nearest = -1;
			float nearestDistance = float.MaxValue;
			for (int i = 0; i < ScrollViewItems.Count; i++)
			{
				var item = ScrollViewItems[i];
				if (item == null)
				{
					continue;
				}
				var position = item.transform.localPosition;
				// Vertically, the distance is measured to where Initialize places a first item of
				// the same height, so the current item is the one closest to sitting at the top.
				float distance = vertical ? Mathf.Abs(position.y - (center.y + (ViewHeight() - ItemHeight(item)) * 0.5f)) : Mathf.Abs(position.x - center.x);
				if (distance < nearestDistance)
				{
					nearest = i;
					nearestDistance = distance;
				}
			}
			return nearest;
		}

		private void MoveToItem(int index)
		{
			var view = GetScrollView();
			// An index outside the list, as when paging past either end, does nothing.
			if (view == null || ScrollViewItems == null || index < 0 || index >= ScrollViewItems.Count || ScrollViewItems[index] == null)
			{
				return;
			}
			var center = ViewCenter();
			var position = ScrollViewItems[index].transform.localPosition;
			// The shift that moves the item onto the reference point; horizontally, an item at x
			// 160 with the center at 0 gives -160.
			var relative = IsVertical()
				? new Vector3(0f, center.y + (ViewHeight() - ItemHeight(ScrollViewItems[index])) * 0.5f - position.y, 0f)
				: new Vector3(center.x - position.x, 0f, 0f);
			view.MoveRelative(relative);
		}

		private void RemoveOldItems(List<ScrollViewItem> newItems)
		{
			if (ScrollViewItems == null)
			{
				return;
			}
			foreach (var item in ScrollViewItems)
			{
				// Only items the new list does not reuse are destroyed. With a null new list,
				// every old item is destroyed.
				if (item != null && (newItems == null || !newItems.Contains(item)))
				{
					Destroy(item.gameObject);
				}
			}
		}

		// スクロール位置を最初の位置に戻す
		private void ResetScrollPosition()
		{
			var view = GetScrollView();
			if (view == null || view.panel == null)
			{
				return;
			}
			if (!hasOrigin)
			{
				hasOrigin = true;
				originPosition = view.transform.localPosition;
				// Position and clip offset are recorded and restored as a pair.
				originClipOffset = view.panel.clipOffset;
				return;
			}
			view.transform.localPosition = originPosition;
			view.panel.clipOffset = originClipOffset;
		}

		// 表示領域の中央 (スクロールビューのローカル座標)
		private Vector2 ViewCenter()
		{
			var view = GetScrollView();
			if (view == null || view.panel == null)
			{
				return Vector2.zero;
			}
			var region = view.panel.baseClipRegion;
			// The clip region's x and y give the unscrolled center, and clipOffset adds the
			// scroll.
			return view.panel.clipOffset + new Vector2(region.x, region.y);
		}

		private float ViewHeight()
		{
			var view = GetScrollView();
			return (view == null || view.panel == null) ? 0f : view.panel.height;
		}

		private bool IsVertical()
		{
			var view = GetScrollView();
			return view != null && view.movement == UIScrollView.Movement.Vertical;
		}

		private static float ItemHeight(ScrollViewItem item)
		{
			var widget = item.GetComponent<UIWidget>();
			// An item without a UIWidget counts as zero height.
			return (widget != null) ? widget.height : 0f;
		}
	}
}
