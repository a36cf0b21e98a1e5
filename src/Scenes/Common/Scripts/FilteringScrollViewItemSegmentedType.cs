/*
 * A filter row that shows its choices as a segmented bar inside a scroll view, optionally led by
 * an "all" segment. Initialize collects the choice texts, creates one segment per choice sharing
 * the panel width evenly, and selects the first segment. Each segment change maps the segment's
 * text back to its SegmentTextMap key in Selected and raises OnSelect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FilteringScrollViewItemSegmentedType : MonoBehaviour
{
    [SerializeField]
    UILabel filteringName;

    [SerializeField]
    ListScrollView scrollView;
    [SerializeField]
    SegmentedBar segmentedBar;

    public Action<FilteringOption> OnSelect;

    public int? Selected { get; private set; }

    FilteringOption filteringOption;

    /// <summary>
    /// Segment texts in display order. Index 0 is the "all" entry when IsContainSelectAll is set.
    /// </summary>
    List<string> choices;

    public void Initialize(FilteringOption filteringOption)
    {
        this.filteringOption = filteringOption;

        GameKit.UIUtil.TrySetText(filteringName, filteringOption.Name);

        choices = new List<string>();
        if (filteringOption.IsContainSelectAll)
        {
            choices.Add(AppLocalization.Dictionary.StoryFilterAll);
        }
        foreach (var segmentText in filteringOption.SegmentTextMap)
        {
            choices.Add(segmentText.Value);
        }

        SetUpSegmentedBar();

        segmentedBar.ChangeSegment(0);
    }

    void SetUpSegmentedBar()
    {
        // With no choices, no segments are created.
        if (ListUtil.IsNullOrEmpty(choices))
        {
            return;
        }

        var segmentedBarItems = new List<SegmentedBarItem>();
        var items = new List<UIWidget>();
        var scrollViewWidth = (int)scrollView.GetComponent<UIPanel>().GetViewSize().x;
        // Integer division: a 500-wide panel with 3 choices gives 166 per segment.
        var defaultItemWidth = scrollViewWidth / choices.Count;

        // Counted from 1 so PositionTypeOf can compare the last item with choices.Count.
        var itemNumber = 1;
        foreach (var choice in choices)
        {
            var itemObject = GameKit.GameObjectUtil.CreateGameObject(SegmentedBarItem.Prefab, scrollView.gameObject);
            var segmentedBarItem = itemObject.GetComponent<SegmentedBarItem>();
            segmentedBarItem.Initialize(choice, PositionTypeOf(itemNumber), defaultItemWidth);
            segmentedBarItems.Add(segmentedBarItem);
            items.Add(itemObject.GetComponent<UIWidget>());
            itemNumber += 1;
        }

        segmentedBar.Initialize(segmentedBarItems,
            (int _index) =>
            {
                Selected = null;
                // Matching is by text. The "all" text is not a value in the map, so it leaves
                // Selected null.
                if (filteringOption.SegmentTextMap.ContainsValue(choices[_index]))
                {
                    Selected = DictionaryUtil.FindKeyByValue(filteringOption.SegmentTextMap, choices[_index]);
                }

                if (OnSelect != null)
                {
                    OnSelect(filteringOption);
                }
            }
        );

        scrollView.Initialize(items, null);
    }

    /// <summary>
    /// With 3 choices, 1 is Left, 2 is Center and 3 is Right. With a single choice, the first test
    /// wins and it is Left.
    /// </summary>
    SegmentedBarItem.PositionType PositionTypeOf(int index)
    {
        if (index == 1)
        {
            return SegmentedBarItem.PositionType.Left;
        }
        else if (index == choices.Count)
        {
            return SegmentedBarItem.PositionType.Right;
        }
        else
        {
            return SegmentedBarItem.PositionType.Center;
        }
    }

    public void Select(int id)
    {
        if (filteringOption == null)
        {
            return;
        }

        // Unknown ids are ignored. A known id's text is found in choices by IndexOf.
        if (filteringOption.SegmentTextMap.ContainsKey(id))
        {
            var choice = filteringOption.SegmentTextMap[id];
            segmentedBar.ChangeSegment(choices.IndexOf(choice));
        }
    }
}
