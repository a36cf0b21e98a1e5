/*
 * Builds a scrolling filter panel from a list of FilteringOption, one item per visible option,
 * with the item prefab chosen by the option's Type. An option with an AppearanceConditionMap is
 * shown only while other options hold the values it names. Items for options that some condition
 * depends on get an OnSelect callback. That callback snapshots every visible item's selection into
 * currentSelectedMap and rebuilds the whole list, so dependent options appear or vanish. OnSubmit
 * hands a fresh snapshot to the caller's callback. Initialize must run first, because the snapshot
 * reads scrollViewItemMap, which is built there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FilteringView : TweenView
{
	[SerializeField]
	private ListScrollView scrollView;
	[SerializeField]
	private FilteringScrollViewItemSegmentedType segmentedTypePrefab;
	[SerializeField]
	private FilteringScrollViewItemCharacterOneType characterOneTypePrefab;
	[SerializeField]
	private FilteringScrollViewItemCharacterMultiType characterMultiTypePrefab;
	[SerializeField]
	private FilteringScrollViewItemUnitOneType unitOneTypePrefab;
	[SerializeField]
	private FilteringScrollViewItemTextTagOneType textTagOneTypePrefab;
	[SerializeField]
	private FilteringScrollViewItemTextOneType textOneTypePrefab;
	[SerializeField]
	private UIWidget paddingPrefab;
	private List<FilteringOption> filteringOptions;
	/// <summary>
	/// Selections keyed by option, each a list of chosen values. It is replaced by a snapshot from
	/// SelectedMap on every OnSelect. Single-choice item builders read only element 0, so their
	/// lists must hold at least one value; snapshots never store empty lists.
	/// </summary>
	private Dictionary<FilteringOption, List<int>> currentSelectedMap;
	private Dictionary<string, Asset> assetDictionary;
	private Action<Dictionary<FilteringOption, List<int>>> onSubmit;
	/// <summary>
	/// Maps each shown option to the widget built for it in the latest SetupScrollView. Hidden
	/// options and padding widgets are absent, so SelectedMap sees exactly the visible items.
	/// </summary>
	private Dictionary<FilteringOption, UIWidget> scrollViewItemMap;

	/// <summary>
	/// Loaded through Resources on every access; Unity returns null if nothing exists at that path.
	/// </summary>
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Common/Filtering/FilteringView");
		}
	}

	/// <summary>
	/// Stores the inputs and builds the items at once; initialSelectedMap may be null, in which
	/// case no item starts with a selection.
	/// </summary>
	public void Initialize(List<FilteringOption> filteringOptions, Dictionary<FilteringOption, List<int>> initialSelectedMap, Dictionary<string, Asset> assetDictionary, Action<Dictionary<FilteringOption, List<int>>> onSubmit)
	{
		this.filteringOptions = filteringOptions;
		currentSelectedMap = initialSelectedMap;
		this.assetDictionary = assetDictionary;
		this.onSubmit = onSubmit;
		SetupScrollView();
	}

	private void SetupScrollView()
	{
		// A null or empty list returns before scrollViewItemMap is created, so it keeps its
		// previous value (null on a first call) and the scroll view is left untouched.
		if (ListUtil.IsNullOrEmpty(filteringOptions))
		{
			return;
		}
		scrollViewItemMap = new Dictionary<FilteringOption, UIWidget>();
		List<UIWidget> list = new List<UIWidget>();
		foreach (FilteringOption filteringOption in filteringOptions)
		{
			// A hidden option gets no item and no map entry, so its selection is absent from the
			// next snapshot.
			if (!IsShow(filteringOption))
			{
				continue;
			}
			UIWidget uIWidget = null;
			// A type without a case leaves uIWidget null, and that null still goes into both the
			// map and the list.
			switch (filteringOption.Type)
			{
			case FilteringOption.FilteringType.Segmented:
				uIWidget = CreateScrollViewItemSegmentedType(filteringOption);
				break;
			case FilteringOption.FilteringType.CharacterOne:
				uIWidget = CreateScrollViewItemCharacterOneType(filteringOption);
				break;
			case FilteringOption.FilteringType.CharacterMulti:
				uIWidget = CreateScrollViewItemCharacterMultiType(filteringOption);
				break;
			case FilteringOption.FilteringType.UnitOne:
				uIWidget = CreateScrollViewItemUnitOneType(filteringOption);
				break;
			case FilteringOption.FilteringType.TextTagOne:
				uIWidget = CreateScrollViewItemTextTagOneType(filteringOption);
				break;
			case FilteringOption.FilteringType.TextOne:
				uIWidget = CreateScrollViewItemTextOneType(filteringOption);
				break;
			}
			// Dictionary.Add throws ArgumentException if filteringOptions holds an option equal to
			// one already added.
			scrollViewItemMap.Add(filteringOption, uIWidget);
			list.Add(uIWidget);
			// Each multi-character item is followed by a padding widget that goes into the list
			// only, not the map.
			if (filteringOption.Type == FilteringOption.FilteringType.CharacterMulti)
			{
				GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(paddingPrefab.gameObject, scrollView.gameObject);
				list.Add(gameObject.GetComponent<UIWidget>());
			}
		}
		// The full list is passed again on every rebuild.
		scrollView.Initialize(list, null);
	}

	/// <summary>
	/// Every condition entry must hold for the option to show. Each key is another option's Index,
	/// and the value must appear in that option's current selection list. For example, {3: 2} shows
	/// the option only while the option with Index 3 has 2 selected. A key that no other option
	/// carries is ignored. A null currentSelectedMap hides any option whose condition names an
	/// existing option.
	/// </summary>
	private bool IsShow(FilteringOption filteringOption)
	{
		if (filteringOption.AppearanceConditionMap == null)
		{
			return true;
		}
		foreach (KeyValuePair<int, int> item in filteringOption.AppearanceConditionMap)
		{
			foreach (FilteringOption filteringOption2 in filteringOptions)
			{
				// Reference comparison, so an option never satisfies its own condition.
				if ((object)filteringOption2 == filteringOption)
				{
					continue;
				}
				if (filteringOption2.Index == item.Key)
				{
					if (currentSelectedMap == null || !currentSelectedMap.ContainsKey(filteringOption2) || !currentSelectedMap[filteringOption2].Contains(item.Value))
					{
						return false;
					}
					// Only the first option carrying the key's Index is checked.
					break;
				}
			}
		}
		return true;
	}

	private UIWidget CreateScrollViewItemSegmentedType(FilteringOption filteringOption)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(segmentedTypePrefab.gameObject, scrollView.gameObject);
		FilteringScrollViewItemSegmentedType component = gameObject.GetComponent<FilteringScrollViewItemSegmentedType>();
		component.Initialize(filteringOption);
		// Single-choice items are given only the first stored value.
		if (currentSelectedMap != null && currentSelectedMap.ContainsKey(filteringOption))
		{
			component.Select(currentSelectedMap[filteringOption][0]);
		}
		// Only options that another option's visibility depends on trigger a rebuild when their
		// selection changes.
		if (AppearanceConditionReferTo(filteringOption))
		{
			component.OnSelect = OnSelect;
		}
		return gameObject.GetComponent<UIWidget>();
	}

	private UIWidget CreateScrollViewItemCharacterOneType(FilteringOption filteringOption)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(characterOneTypePrefab.gameObject, scrollView.gameObject);
		FilteringScrollViewItemCharacterOneType component = gameObject.GetComponent<FilteringScrollViewItemCharacterOneType>();
		component.Initialize(filteringOption, assetDictionary);
		if (currentSelectedMap != null && currentSelectedMap.ContainsKey(filteringOption))
		{
			component.Select(currentSelectedMap[filteringOption][0]);
		}
		if (AppearanceConditionReferTo(filteringOption))
		{
			component.OnSelect = OnSelect;
		}
		return component.GetComponent<UIWidget>();
	}

	private UIWidget CreateScrollViewItemCharacterMultiType(FilteringOption filteringOption)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(characterMultiTypePrefab.gameObject, scrollView.gameObject);
		FilteringScrollViewItemCharacterMultiType component = gameObject.GetComponent<FilteringScrollViewItemCharacterMultiType>();
		component.Initialize(filteringOption, assetDictionary);
		if (currentSelectedMap != null && currentSelectedMap.ContainsKey(filteringOption))
		{
			// The multi-select item receives the whole stored list.
			component.Select(currentSelectedMap[filteringOption]);
		}
		if (AppearanceConditionReferTo(filteringOption))
		{
			component.OnSelect = OnSelect;
		}
		return component.GetComponent<UIWidget>();
	}

	private UIWidget CreateScrollViewItemUnitOneType(FilteringOption filteringOption)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(unitOneTypePrefab.gameObject, scrollView.gameObject);
		FilteringScrollViewItemUnitOneType component = gameObject.GetComponent<FilteringScrollViewItemUnitOneType>();
		component.Initialize(filteringOption, assetDictionary);
		if (currentSelectedMap != null && currentSelectedMap.ContainsKey(filteringOption))
		{
			component.Select(currentSelectedMap[filteringOption][0]);
		}
		if (AppearanceConditionReferTo(filteringOption))
		{
			component.OnSelect = OnSelect;
		}
		return component.GetComponent<UIWidget>();
	}

	private UIWidget CreateScrollViewItemTextTagOneType(FilteringOption filteringOption)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(textTagOneTypePrefab.gameObject, scrollView.gameObject);
		FilteringScrollViewItemTextTagOneType component = gameObject.GetComponent<FilteringScrollViewItemTextTagOneType>();
		component.Initialize(filteringOption, assetDictionary);
		if (currentSelectedMap != null && currentSelectedMap.ContainsKey(filteringOption))
		{
			component.Select(currentSelectedMap[filteringOption][0]);
		}
		if (AppearanceConditionReferTo(filteringOption))
		{
			component.OnSelect = OnSelect;
		}
		return component.GetComponent<UIWidget>();
	}

	private UIWidget CreateScrollViewItemTextOneType(FilteringOption filteringOption)
	{
		GameObject gameObject = GameKit.GameObjectUtil.CreateGameObject(textOneTypePrefab.gameObject, scrollView.gameObject);
		FilteringScrollViewItemTextOneType component = gameObject.GetComponent<FilteringScrollViewItemTextOneType>();
		component.Initialize(filteringOption, assetDictionary);
		if (currentSelectedMap != null && currentSelectedMap.ContainsKey(filteringOption))
		{
			component.Select(currentSelectedMap[filteringOption][0]);
		}
		if (AppearanceConditionReferTo(filteringOption))
		{
			component.OnSelect = OnSelect;
		}
		return component.GetComponent<UIWidget>();
	}

	/// <summary>
	/// Returns true when any other option's AppearanceConditionMap has a key equal to this option's
	/// Index. Options with no condition map are skipped.
	/// </summary>
	private bool AppearanceConditionReferTo(FilteringOption filteringOption)
	{
		foreach (FilteringOption filteringOption2 in filteringOptions)
		{
			if ((object)filteringOption2 == filteringOption)
			{
				continue;
			}
			if (filteringOption2.AppearanceConditionMap == null)
			{
				continue;
			}
			if (filteringOption2.AppearanceConditionMap.ContainsKey(filteringOption.Index))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reads each visible item's current state into a new map. Items with no selection, meaning a
	/// Selected without a value or a null or empty list for the multi type, are left out, so every
	/// stored list has at least one value. For example, a Segmented item with Selected 4 yields
	/// [4].
	/// </summary>
	private Dictionary<FilteringOption, List<int>> SelectedMap()
	{
		Dictionary<FilteringOption, List<int>> dictionary = new Dictionary<FilteringOption, List<int>>();
		foreach (KeyValuePair<FilteringOption, UIWidget> item in scrollViewItemMap)
		{
			switch (item.Key.Type)
			{
			case FilteringOption.FilteringType.Segmented:
			{
				FilteringScrollViewItemSegmentedType component = item.Value.GetComponent<FilteringScrollViewItemSegmentedType>();
				if (component.Selected.HasValue)
				{
					dictionary.Add(item.Key, new List<int>
					{
						component.Selected.Value
					});
				}
				break;
			}
			case FilteringOption.FilteringType.CharacterOne:
			{
				FilteringScrollViewItemCharacterOneType component3 = item.Value.GetComponent<FilteringScrollViewItemCharacterOneType>();
				if (component3.Selected.HasValue)
				{
					dictionary.Add(item.Key, new List<int>
					{
						component3.Selected.Value
					});
				}
				break;
			}
			case FilteringOption.FilteringType.CharacterMulti:
			{
				FilteringScrollViewItemCharacterMultiType component5 = item.Value.GetComponent<FilteringScrollViewItemCharacterMultiType>();
				if (!ListUtil.IsNullOrEmpty(component5.Selected))
				{
					// The multi item's list is stored as returned rather than wrapped in a new
					// list.
					dictionary.Add(item.Key, component5.Selected);
				}
				break;
			}
			case FilteringOption.FilteringType.UnitOne:
			{
				FilteringScrollViewItemUnitOneType component2 = item.Value.GetComponent<FilteringScrollViewItemUnitOneType>();
				if (component2.Selected.HasValue)
				{
					dictionary.Add(item.Key, new List<int>
					{
						component2.Selected.Value
					});
				}
				break;
			}
			case FilteringOption.FilteringType.TextTagOne:
			{
				FilteringScrollViewItemTextTagOneType component6 = item.Value.GetComponent<FilteringScrollViewItemTextTagOneType>();
				if (component6.Selected.HasValue)
				{
					dictionary.Add(item.Key, new List<int>
					{
						component6.Selected.Value
					});
				}
				break;
			}
			case FilteringOption.FilteringType.TextOne:
			{
				FilteringScrollViewItemTextOneType component4 = item.Value.GetComponent<FilteringScrollViewItemTextOneType>();
				if (component4.Selected.HasValue)
				{
					dictionary.Add(item.Key, new List<int>
					{
						component4.Selected.Value
					});
				}
				break;
			}
			}
		}
		return dictionary;
	}

	/// <summary>
	/// The parameter is not used. The snapshot must come before the rebuild, because
	/// SetupScrollView reads currentSelectedMap both to decide visibility and to preselect each new
	/// item.
	/// </summary>
	private void OnSelect(FilteringOption filteringOption)
	{
		currentSelectedMap = SelectedMap();
		SetupScrollView();
	}

	public void OnSubmit()
	{
		// Without a callback, submitting does nothing; otherwise the callback gets a new snapshot
		// taken at this moment.
		if (onSubmit != null)
		{
			onSubmit(SelectedMap());
			return;
		}
	}
}
