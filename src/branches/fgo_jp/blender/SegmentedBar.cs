/*
 * Turns a row of buttons into a segmented control. Clicking a button calls ChangeSegment with its
 * index. ChangeSegment disables the chosen button and colours its label white, re-enables the
 * others with dark blue labels, and forwards the index to the callback. The buttons come from the
 * serialized lists or are rebuilt from SegmentedBarItem objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameKit;

public class SegmentedBar : MonoBehaviour
{
	[SerializeField] private List<UIButton> segmentButtons = default;
	[SerializeField] private List<UILabel> segmentLabels = default;

	private Action<int> onChangeSegment;

	public void Initialize(Action<int> onChangeSegment)
	{
		this.onChangeSegment = onChangeSegment;

		for (int index = 0; index < segmentButtons.Count; index++)
		{
			// Copying the loop variable gives each click handler its own index instead of the
			// final loop value.
			var _index = index;
			var segmentButton = segmentButtons[index];
			EventDelegate.Add(segmentButton.onClick, () => ChangeSegment(_index));
		}
	}

	public void Initialize(List<SegmentedBarItem> segmentBarItems, Action<int> onChangeSegment)
	{
		segmentButtons = new List<UIButton>();
		segmentLabels = new List<UILabel>();

		foreach (var segmentBarItem in segmentBarItems)
		{
			segmentButtons.Add(segmentBarItem.Button);
			segmentLabels.Add(segmentBarItem.Label);
		}

		Initialize(onChangeSegment);
	}

	public void ChangeSegment(int index)
	{
		for (int bindex = 0; bindex < segmentButtons.Count; bindex++)
		{
			var baseSegmentButton = segmentButtons[bindex];
			// segmentLabels must be at least as long as segmentButtons, matched by index.
			var baseSegmentLabel = segmentLabels[bindex];

			if (bindex == index)
			{
				baseSegmentButton.isEnabled = false;
				baseSegmentLabel.color = AppColor.Get(AppColor.Type.White);
			}
			else
			{
				baseSegmentButton.isEnabled = true;
				baseSegmentLabel.color = AppColor.Get(AppColor.Type.DarkBlue);
			}
		}

		onChangeSegment?.Invoke(index);
	}
}
