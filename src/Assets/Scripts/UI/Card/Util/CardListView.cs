/*
 * Shows a list of user cards in a horizontal grid scroll view, with an optional sort selector and
 * card count. Initialize wraps the cards in a UserCardList, builds one CardScrollViewItem per card
 * in list order, and applies the starting info mode. ScrollViewItems is kept index-aligned with
 * userCardList.UserCards; re-sorting depends on that pairing to reorder the existing item objects
 * instead of rebuilding them. Every frame, Update finds which items lie near the panel and shows
 * items as they come into view, loading their lazy assets. Items that leave are hidden and
 * unloaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CardListView : PlainView
{
	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private EX_ScrollViewSimpleGrid exScrollView;

	[SerializeField]
	private PopupTextSelector orderTypeSelector;

	[SerializeField]
	private CardCountView cardCountView;

	[SerializeField]
	private UIScrollBar scrollBar;

	private System.Action<ScrollViewItem> onClickItem;

	private System.Action<ScrollViewItem> onLongPressItem;

	private UserCardList userCardList;

	private string currentOrderType;

	private string currentOrderTypeKey;

	/// <summary>
	/// Items whose contents are shown and lazy assets loaded as of the last visibility pass.
	/// </summary>
	private HashSet<ScrollViewItem> visibleItems;

	private Dictionary<string, Asset> assetDictionary;

	/// <summary>
	/// Order type keys given to the selector: the card list's own types followed by any additional
	/// ones from Initialize.
	/// </summary>
	public List<string> orderTypes;

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Card/CardListView");
		}
	}

	public float ScrollPosition
	{
		get
		{
			return scrollBar.scrollValue;
		}
		set
		{
			scrollBar.scrollValue = value;
		}
	}

	public System.Action<ScrollViewItem> OnClickItem
	{
		get
		{
			return onClickItem;
		}
		set
		{
			// The handler reaches only items already in exScrollView.ScrollViewItems. If either is
			// null the value is discarded, the field included, and items built later are not given
			// it.
			if (exScrollView != null && exScrollView.ScrollViewItems != null)
			{
				foreach (ScrollViewItem scrollViewItem in exScrollView.ScrollViewItems)
				{
					(scrollViewItem as CardScrollViewItem).onClick = value;
				}
				onClickItem = value;
			}
		}
	}

	public System.Action<ScrollViewItem> OnLongPressItem
	{
		get
		{
			return onLongPressItem;
		}
		set
		{
			if (exScrollView != null && exScrollView.ScrollViewItems != null)
			{
				foreach (ScrollViewItem scrollViewItem in exScrollView.ScrollViewItems)
				{
					// Each item's LongPressFunction calls the private OnLongPress, which forwards
					// that item's CardScrollViewItem to the stored handler; a null value clears
					// it.
					LongPressFunction component = ComponentUtil.GetComponent<LongPressFunction>(scrollViewItem.gameObject);
					if (value == null)
					{
						component.OnLongPress = null;
					}
					else
					{
						component.OnLongPress = OnLongPress;
					}
				}
				onLongPressItem = value;
			}
		}
	}

	public System.Action<string> OnChangeSortOrderType { get; set; }

	public List<ScrollViewItem> ScrollViewItems { get; set; }

	public void Initialize(List<UserCard> userCards, Dictionary<string, Asset> assetDictionary, CardInfoDisplayTypeSwitcher.CardInfoDisplayType initialType, List<string> additionalSort = null)
	{
		userCardList = new UserCardList(userCards);
		this.assetDictionary = assetDictionary;
		if (orderTypeSelector != null)
		{
			orderTypes = userCardList.OrderTypes;
			if (additionalSort != null)
			{
				foreach (string item in additionalSort)
				{
					orderTypes.Add(item);
				}
			}
			// The selector calls ChangeSortOrderType when a sort key is chosen.
			orderTypeSelector.Initialize(orderTypes, false, null, null, ChangeSortOrderType);
		}
		if (cardCountView != null)
		{
			cardCountView.SetCount(userCardList.UserCards.Count);
		}
		SetupScrollView();
		// Items are built in the Status mode by SetupScrollView, so the requested mode is applied
		// afterwards.
		SetCardInfoDisplayType(initialType);
	}

	private void SetupScrollView()
	{
		// Releases lazy assets held by the previous set of items before new ones are built.
		UnloadVisibleItems();
		ScrollViewItems = new List<ScrollViewItem>();
		foreach (UserCard userCard in userCardList.UserCards)
		{
			GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(exScrollView.ScrollViewItemPrefab.gameObject, base.gameObject);
			CardScrollViewItem component = gameObject.GetComponent<CardScrollViewItem>();
			// Items start hidden; UpdateVisibleItems shows only the ones in view.
			component.SetContentsVisible(isVisible: false);
			component.Initialize(userCard, assetDictionary);
			ScrollViewItems.Add(component);
		}
		exScrollView.Initialize(ScrollViewItems, 0);
	}

	private void ChangeSortOrderType(string orderType)
	{
		if (ScrollViewItems != null)
		{
			// Pairs each card with its item by index before sorting; a card instance listed twice
			// would make Add throw.
			Dictionary<UserCard, ScrollViewItem> dictionary = new Dictionary<UserCard, ScrollViewItem>();
			int num = 0;
			foreach (UserCard userCard in userCardList.UserCards)
			{
				dictionary.Add(userCard, ScrollViewItems[num]);
				num++;
			}
			currentOrderType = orderType;
			if (OnChangeSortOrderType != null)
			{
				// The listener is told the new key before the list is re-sorted.
				OnChangeSortOrderType(currentOrderType);
			}
			userCardList.ChangeSortOrderType(currentOrderType);
			ScrollViewItems.Clear();
			foreach (UserCard userCard2 in userCardList.UserCards)
			{
				// Rebuilds ScrollViewItems in the new card order from the same objects, keeping it
				// aligned with UserCards.
				ScrollViewItems.Add(dictionary[userCard2]);
			}
			exScrollView.Reposition(ScrollViewItems);
			// Positions have changed, so visibility is recalculated at once.
			UpdateVisibleItems();
		}
	}

	public void UpdateVisibleItems()
	{
		if (ScrollViewItems == null)
		{
			return;
		}
		HashSet<ScrollViewItem> hashSet = FindVisibleItems();
		if (visibleItems == null)
		{
			visibleItems = new HashSet<ScrollViewItem>();
		}
		// Diffs old and new sets. If the old set was {A, B} and the new is {B, C}, A is hidden and
		// unloaded, C is shown and loaded, and B is left alone.
		foreach (ScrollViewItem visibleItem in visibleItems)
		{
			if (!hashSet.Contains(visibleItem))
			{
				visibleItem.SetContentsVisible(isVisible: false);
				visibleItem.GetComponent<CardViewModel>().UnloadLazyAssets();
			}
		}
		foreach (ScrollViewItem item in hashSet)
		{
			if (!visibleItems.Contains(item))
			{
				item.SetContentsVisible(isVisible: true);
				item.GetComponent<CardViewModel>().LoadLazyAssets();
			}
		}
		visibleItems = hashSet;
	}

	private void UnloadVisibleItems()
	{
		if (visibleItems != null)
		{
			foreach (ScrollViewItem visibleItem in visibleItems)
			{
				visibleItem.GetComponent<CardViewModel>().UnloadLazyAssets();
			}
			// Cleared so the next pass treats every item as newly visible.
			visibleItems = new HashSet<ScrollViewItem>();
		}
	}

	private HashSet<ScrollViewItem> FindVisibleItems()
	{
		HashSet<ScrollViewItem> hashSet = new HashSet<ScrollViewItem>();
		foreach (ScrollViewItem scrollViewItem in ScrollViewItems)
		{
			if (IsItemVisible(scrollViewItem))
			{
				hashSet.Add(scrollViewItem);
			}
		}
		return hashSet;
	}

	private bool IsItemVisible(ScrollViewItem item)
	{
		// Only the x axis counts: the item's offset plus the scroll content's offset gives its
		// distance from the panel centre.
		float num = item.transform.localPosition.x + scrollView.transform.localPosition.x;
		// The margin reaches past the panel edge. With a width of 800 the limit is 600, so an item
		// at x 700 with content at -200 sits at 500 and counts as visible.
		return Mathf.Abs(num) < scrollView.panel.width * 0.75f;
	}

	private void Update()
	{
		// Runs every frame, so visibility follows scrolling without scroll events.
		UpdateVisibleItems();
	}

	public void ShowLockedUnitLabels()
	{
		if (ScrollViewItems != null)
		{
			foreach (ScrollViewItem scrollViewItem in ScrollViewItems)
			{
				(scrollViewItem as CardScrollViewItem).ShowLockedLabel();
			}
		}
	}

	public void HideLockedUnitLabels()
	{
		if (ScrollViewItems != null)
		{
			foreach (ScrollViewItem scrollViewItem in ScrollViewItems)
			{
				(scrollViewItem as CardScrollViewItem).HideLockedLabel();
			}
		}
	}

	public void SetSpecialEffects(CardIdSpecialEffectsMap cardIdSpecialEffectsMap)
	{
		if (ListUtil.IsNullOrEmpty(ScrollViewItems))
		{
			return;
		}
		// The foreach casts each item to CardScrollViewItem.
		foreach (CardScrollViewItem scrollViewItem in ScrollViewItems)
		{
			if (scrollViewItem != null)
			{
				scrollViewItem.SetSpecialEffect(cardIdSpecialEffectsMap);
			}
		}
	}

	private void OnLongPress(GameObject go)
	{
		if (onLongPressItem != null)
		{
			onLongPressItem(go.GetComponent<CardScrollViewItem>());
		}
	}

	public void OnClickChangeSortOrderType(string orderType)
	{
		// A null, empty or unknown key falls back to the card list's first order type.
		if (string.IsNullOrEmpty(orderType) || !orderTypes.Contains(orderType))
		{
			orderType = userCardList.OrderTypes[0];
		}
		orderTypeSelector.Select(orderType);
	}

	public void SetCardInfoDisplayType(CardInfoDisplayTypeSwitcher.CardInfoDisplayType type)
	{
		if (ScrollViewItems == null)
		{
			return;
		}
		// Items that are not CardScrollViewItem are skipped.
		foreach (ScrollViewItem scrollViewItem in ScrollViewItems)
		{
			CardScrollViewItem cardScrollViewItem = scrollViewItem as CardScrollViewItem;
			if (cardScrollViewItem != null)
			{
				cardScrollViewItem.SetCardInfoDisplayType(type);
			}
		}
	}
}
