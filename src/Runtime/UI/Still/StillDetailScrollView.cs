/*
 * Horizontal detail browser for a list of stills, with one full-screen background per still.
 * Initialize runs once per instance: it creates the backgrounds and wires the story button, the
 * full-screen button and scroll tracking. Show then creates one item per still, centres the
 * selected one and starts a notifier that activates and loads only the items near the view. When
 * the centred still changes, UpdateView switches the background and the full-screen button state.
 */
using UnityEngine;

using System.Collections.Generic;

using GameKit;

public class StillDetailScrollView : MonoBehaviour
{
	/// <summary>
	/// Keys are Still objects, so a repeated Still in the list throws on Add.
	/// </summary>
	Dictionary<Still, UIWidget> itemWidgets = new Dictionary<Still, UIWidget>();
	Dictionary<Still, UITexture> backgrouds = new Dictionary<Still, UITexture>();

	[SerializeField]
	UIButton showFullStillButton = null;

	[SerializeField]
	GameObject showFullStillButtonGray = null;


	[SerializeField]
	UIButton storyButton = null;

	[SerializeField]
	UITexture stillFullScreenTexture = null;

	[SerializeField]
	GameObject backgroundRoot = null;

	[SerializeField]
	UITexture backgroundPrefab = null;

	[SerializeField]
	LimitedCenteringScrollView scrollView = null;

	[SerializeField]
	StillDetailScrollViewItem itemPrefab = null;

	List<Still> entities;
	Dictionary<string, Asset> assetDictionary;
	Dictionary<int, bool> stillIdUnlockedMap;
	Dictionary<int, Story> stillIdStoryMap;
	int selectedStillId;

	ScrollViewItemVisibleChangeNotifier notifier;

	public void Initialize
		( List<Still> entities
		, Dictionary<string, Asset> assetDictionary
		, Dictionary<int, bool> stillIdUnlockedMap
		, Dictionary<int, Story> stillIdStoryMap
		)
	{
		// A second call returns at once, keeping the first lists, backgrounds and handlers.
		if (this.entities != null) return;

		this.entities = entities;
		this.assetDictionary = assetDictionary;
		this.stillIdUnlockedMap = stillIdUnlockedMap;
		this.stillIdStoryMap = stillIdStoryMap;

		foreach (var still in entities)
		{
			var backgroundObject = GameObjectUtil.CreateGameObject(backgroundPrefab.gameObject, backgroundRoot);
			backgrouds.Add(still, backgroundObject.GetComponent<UITexture>());
		}

		// Clearing first leaves each button with just the handler added below.
		storyButton.onClick.Clear();
		showFullStillButton.onClick.Clear();

		EventDelegate.Add(storyButton.onClick, () =>
		{
			var currentStill = GetCurrent();
			
			var parameter = new ControllerParameter();
			// The back key on the story list returns to this character's still list, focused on
			// the still that was centred.
			parameter.BackKeyAction = () => 
			{
				var p = new ControllerParameter();
				p.Add(CharacterStillListController.ParameterKey.CharacterId, currentStill.CharacterId);
				p.Add(CharacterStillListController.ParameterKey.StillId, currentStill.Id);
				AppApplication.SwitchController(typeof(CharacterStillListController).Name, p, true);
			};
					
			parameter.Add(StoryListController.ParameterKey.ChapterId, currentStill.ChapterId);
			parameter.Add(StoryListController.ParameterKey.FocusedStoryId, currentStill.StoryId);
			parameter.Add(StoryListController.ParameterKey.DetailDialogOpeningStoryId, currentStill.StoryId);
						
			AppApplication.SwitchController<StoryListController>(parameter);
		});

		EventDelegate.Add(showFullStillButton.onClick, () =>
		{
			UIUtil.TrySetActive(stillFullScreenTexture, true);
			stillFullScreenTexture.SetTextureFromLazyAsset(assetDictionary, GetCurrent().FullSizeAssetCode);

			// Registers a back-key action that hides the full-screen texture again.
			Service<BackKeyService>.SharedInstance.AddViewType(
				() => UIUtil.TrySetActive(stillFullScreenTexture, false));
		});

		// Only a change of centred still triggers a refresh; scrolling within the same item does
		// nothing.
		scrollView.OnChangeScrollPosition += (_rect) =>
		{
			var current = GetCurrent();
			if (selectedStillId != current.Id)
			{
				UpdateView(current);
			}
		};
	}

	public void Show(Still selectedStill)
	{
		itemWidgets.Clear();
		foreach (var still in entities)
		{
			var createdItemObject = GameObjectUtil.CreateGameObject(itemPrefab.gameObject, scrollView.gameObject);
			var createdItem = createdItemObject.GetComponent<StillDetailScrollViewItem>();

			// Both maps need an entry for every still id, or the lookup throws
			// KeyNotFoundException.
			createdItem.Initialize(still,
				                   stillIdStoryMap[still.Id],
				                   backgrouds[still], 
				                   assetDictionary, 
				                   stillIdUnlockedMap[still.Id]);

			var item = createdItemObject.GetComponent<UIWidget>();
			UIUtil.TrySetActive(item, false);
			UIUtil.TrySetActive(backgrouds[still], false);

			itemWidgets.Add(still, item);
		}

		// The item list follows the dictionary's enumeration order, which GetCurrent relies on to
		// map the centred index back to a Still.
		var items = new List<UIWidget>(itemWidgets.Values);

		scrollView.Initialize(items, itemWidgets[selectedStill]);

		notifier = new ScrollViewItemVisibleChangeNotifier(
			items, 
			OnChangeItemVisible,
			OnChangeItemInvisible, 
			IsItemVisible);

		UpdateView(selectedStill);
	}

	void UpdateView(Still entity)
	{
		selectedStillId = entity.Id;
		UpdateBackgroundActive(entity);
		SetButtonState(entity);
		notifier.UpdateVisibleItems();
	}

	Still GetCurrent()
	{
		return itemWidgets.FindKeyByIndex(scrollView.CurrentCenterItemIndex);
	}

	void SetButtonState(Still entity)
	{
		// A locked still shows the gray placeholder instead of the full-screen button.
		UIUtil.TrySetActive(showFullStillButtonGray, !stillIdUnlockedMap[entity.Id]);
		UIUtil.TrySetActive(showFullStillButton, stillIdUnlockedMap[entity.Id]);
	}

	void UpdateBackgroundActive(Still entity)
	{
		foreach(var x in backgrouds)
		{
			UIUtil.TrySetActive(x.Value, (x.Key.Id == entity.Id));
		}
	}

	bool IsItemVisible(UIWidget item)
	{		
		// Measures the item's x relative to the panel and treats it as visible within 1.5 panel
		// widths either side; a 640 wide panel keeps items within ±960.
		float itemX = item.transform.localPosition.x + scrollView.transform.localPosition.x;
		float scrollViewWidth = scrollView.GetComponent<UIPanel>().width;
		
		return Mathf.Abs(itemX) < (scrollViewWidth * 1.5f);
	}
	
	/// <summary>
	/// Visible items are activated before loading; invisible ones unload before being deactivated.
	/// </summary>
	void OnChangeItemVisible(UIWidget item)
	{
		UIUtil.TrySetActive(item, true);
		var viewModel = item.GetComponent<StillViewModel>();
		if (viewModel != null) 
		{
			viewModel.LoadAsset();
		}
	}
	
	void OnChangeItemInvisible(UIWidget item)
	{
		var viewModel = item.GetComponent<StillViewModel>();
		if (viewModel != null) 
		{
			viewModel.UnloadAsset();
		}
		UIUtil.TrySetActive(item, false);
	}
}
