/*
 * Shows the player's costumes as rows in a scroll view, lets the player filter them, and switches
 * the worn costume. Initialize must run before WillShow, which builds the rows once and later only
 * refreshes their visibility. SetUpScrollView keeps the costumes that pass IsShow and packs them
 * into rows. A tap on an owned costume goes through ChangeSelected, and a tap on an unowned one
 * opens an unlock-condition dialog. OnClickFilter rebuilds the rows from the new filter
 * selections.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CostumeListView : MonoBehaviour
{
	[SerializeField]
	private VisibleChangeItemSizeListScrollView scrollView;
	[SerializeField]
	private UIScrollBar scrollBar;
	[SerializeField]
	private CostumeIconListScrollViewItem iconListScrollViewItemPrefab;
	[SerializeField]
	private CostumeViewModel costumeViewModel;
	[SerializeField]
	private UIWidget rootWidget;
	/// <summary>
	/// Receives the new costume, the asset dictionary and a completion; ChangeSelected commits the
	/// selection and hides the loading overlay only when that completion is called.
	/// </summary>
	private System.Action<Costume, Dictionary<String, Asset>, System.Action> onSelect;
	private CharacterRoomTopResponse roomTopResponse;
	private Dictionary<String, Asset> assets;
	public Costume Selected { get; private set; }
	private List<CostumeIconListScrollViewItem> scrollViewItems;
	private List<FilteringOption> filteringOptions;
	/// <summary>
	/// Filter selections keyed by option, set when FilteringView returns; until then IsShow shows
	/// every costume, and it reads only the first value of each list.
	/// </summary>
	private Dictionary<FilteringOption, List<Int32>> selectedMap;

	public void Initialize
	(CharacterRoomTopResponse roomTopResponse, System.Action<Costume, Dictionary<String, Asset>, System.Action> onSelect)
	{
		this.roomTopResponse = roomTopResponse;
		this.onSelect = onSelect;
		this.Selected = roomTopResponse.Costume;
		this.assets = roomTopResponse.AssetDictionary;
		this.filteringOptions = this.CreateFilteringOptions();
	}

	public void WillShow(System.Action<Boolean> completion)
	{
		// Both branches set this to true, so completion receives true once the chain runs.
		var isInitializeScrollView = false;
		var chain = ActionChainManager.Create(this.gameObject);

		// On later shows only the existing rows' visibility is refreshed; the first show builds
		// the rows, binds the current costume and starts lazy asset loading.
		if (this.scrollView.IsInitialized)
		{
			chain.Add(() =>
			{
				this.scrollView.ReloadVisibleState();
				isInitializeScrollView = true;
			});
		}
		else
		{
			chain.Add(() =>
			{
				this.SetUpScrollView();
				this.costumeViewModel.BindEntityToView(this.assets, this.Selected);

				this.costumeViewModel.LoadLazyAssets();

				isInitializeScrollView = true;
			});
		}

		chain.Add(() =>
		{
			completion(isInitializeScrollView);
		});

		chain.Execute();
	}

	public void Show()
	{
		UIUtil.TrySetActive(this.rootWidget, true);
	}

	public void Hide()
	{
		UIUtil.TrySetActive(this.rootWidget, false);
	}

	public void SetUpScrollView()
	{
		this.scrollViewItems = new List<CostumeIconListScrollViewItem>();

		var widgetList = new List<UIWidget>();
		var isScrolled = false;
		UIWidget initialScrolledItem = null;
		var userCostumeMap = new Dictionary<Costume, UserCostume>();
		// Counts only costumes that pass the filter and starts at 1, so a row closes after every
		// Capacity-th shown costume. With Capacity 4 and 10 shown costumes, rows close at 4 and 8,
		// and the remaining 2 are flushed after the loop, giving 3 rows.
		var cnt = 1;
		foreach (var kvs in this.roomTopResponse.UserCostumeMap)
		{
			var costume = kvs.Key;
			var userCostume = kvs.Value;

			if (!this.IsShow(costume, userCostume)) continue;

			userCostumeMap.Add(costume, userCostume);

			// Once the selected costume is seen, the next row that closes is the one holding it;
			// the null check stops later rows from replacing it.
			if (costume.Id == this.Selected.Id)
			{
				isScrolled = true;
			}

			if (cnt % this.iconListScrollViewItemPrefab.Capacity == 0)
			{
				var scrollViewItem = CreateIconScrollViewItem(userCostumeMap);
				this.scrollViewItems.Add(scrollViewItem);
				var widget = scrollViewItem.GetComponent<UIWidget>();
				widgetList.Add(widget);

				if (initialScrolledItem == null && isScrolled)
				{
					initialScrolledItem = widget;
				}

				userCostumeMap.Clear();
			}

			cnt++;
		}

		// Flushes the last, partly filled row.
		if (!userCostumeMap.IsNullOrEmpty())
		{
			var scrollViewItem = CreateIconScrollViewItem(userCostumeMap);
			this.scrollViewItems.Add(scrollViewItem);
			var widget = scrollViewItem.GetComponent<UIWidget>();
			widgetList.Add(widget);

			if (initialScrolledItem == null && isScrolled)
			{
				initialScrolledItem = widget;
			}
		}

		this.scrollView.Initialize
		(
			widgetList,
			isScrolled ? initialScrolledItem : null,
			(widget, visible) =>
			{
				var item = widget.GetComponent<CostumeIconListScrollViewItem>();
				item.SetVisible(visible);
			}
		);

		// The scroll bar is shown only when at least one row exists.
		UIUtil.TrySetActive(this.scrollBar, widgetList.Count > 0);
	}

	private bool IsShow(Costume costume, UserCostume userCostume)
	{
		// A costume is shown only if it matches every filter that has a selection; options whose
		// list is empty are skipped.
		if (this.selectedMap.IsNullOrEmpty()) return true;

		foreach (var kvs in this.selectedMap)
		{
			if (kvs.Value.IsNullOrEmpty()) continue;

			var value = kvs.Value[0];

			switch (kvs.Key.Type)
			{
				case FilteringOption.FilteringType.Segmented:

					// 0 keeps only owned costumes and 1 keeps only unowned ones; any other value
					// filters nothing.
					switch (value)
					{
						case 0: if (userCostume == null) return false; break;

						case 1: if (userCostume != null) return false; break;
					}

					break;

				case FilteringOption.FilteringType.CharacterOne:

					if (costume.CharacterId != value) return false;

					break;

				case FilteringOption.FilteringType.TextTagOne:

					if (!costume.TextTagIds.Contains(value)) return false;

					break;
			}
		}

		return true;
	}

	private CostumeIconListScrollViewItem CreateIconScrollViewItem(Dictionary<Costume, UserCostume> userCostumeMap)
	{
		var go = GameObjectUtil.CreateGameObject(this.iconListScrollViewItemPrefab.gameObject, this.scrollView.gameObject);
		var item = go.GetComponent<CostumeIconListScrollViewItem>();
		item.Initialize
		(
			userCostumeMap,
			this.assets,
			costume =>
			{
				// NOTE: Player持ちのもの
				var userCostume = this.roomTopResponse.UserCostumeMap[costume];
				if (userCostume == null)
				{
					// NOTE: 未取得
					UnlockConditionUtil.SendRequestAndShowDialog(costume.UnlockCondition, this.ParentController(),
						(conditionText, goAction, goButtonText, cautionText) =>
						{
							var costumeUnlockConditionView = this.ParentController().PresentModalView<CostumeUnlockConditionView>(CostumeUnlockConditionView.Prefab, true, true);
							costumeUnlockConditionView.Initialize(costume, conditionText, goAction, goButtonText, cautionText, this.assets);
						});
				}
				else
				{
					// NOTE: 取得済み
					this.ChangeSelected(costume);
				}
			});
		item.SetNowWearing(this.Selected.Id);

		return item;
	}

	private void ChangeSelected(Costume costume)
	{
		// Tapping the costume already worn does nothing, so no loading overlay appears.
		if (costume.Id == this.Selected.Id) return;

		Loading.SharedInstance.Show();

		var nextCostumeAsset = assets.Asset(costume.CostumeAssetCode);
		// Captured before Selected changes so the old costume's asset can be released after the
		// switch.
		var prevCostumeAsset = assets.Asset(this.Selected.CostumeAssetCode);
		nextCostumeAsset.LazyLoad(() =>
		{
			this.onSelect(costume, this.assets, () =>
			{
				this.Selected = costume;
				this.costumeViewModel.BindEntityToView(this.assets, costume);
				this.scrollViewItems.ForEach(_item => _item.SetNowWearing(this.Selected.Id));

				prevCostumeAsset.ReleaseObjects();

				Loading.SharedInstance.Hide();
			});
		});
	}

	public void OnClickFilter()
	{
		var view = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab, true, true);
		view.Initialize(this.filteringOptions, this.selectedMap, this.assets, _selectedMap =>
		{
			// The new selection map replaces the old one and the rows are rebuilt from it before
			// the filter view closes.
			this.selectedMap = _selectedMap;

			this.SetUpScrollView();

			view.Close();
		});
	}

	private System.Collections.Generic.List<FilteringOption> CreateFilteringOptions()
	{
		var list = new System.Collections.Generic.List<FilteringOption>();

		// The released-status option comes first, followed by the text tag options built from the
		// response's tag maps.
		list.Add(FilteringUtil.FilteringReleasedStatus(1));

		list.AddRange(FilteringUtil.FilteringTextTagOneList(this.roomTopResponse.FilteringTextTagsMap, this.roomTopResponse.FilteringTextTagGroupMap));

		return list;
	}
}
