/*
 * Left and right paging arrows that forward clicks to the given actions. Each arrow is enabled
 * only when a move in that direction is possible, and disabled arrows are hidden unless
 * showDisabledButtons is set.
 */
using GameKit;
using System;
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
	[SerializeField]
	UIButton leftButton;
	[SerializeField]
	UIButton rightButton;
	[SerializeField]
	bool showDisabledButtons;

	Action onClickLeft;
	Action onClickRight;

	public void Initialize(Action onClickLeft, Action onClickRight)
	{
		this.onClickLeft = onClickLeft;
		this.onClickRight = onClickRight;
	}

	public void UpdateByPagination(Pagination pagination)
	{
		leftButton.isEnabled = pagination.HasPrevious;
		rightButton.isEnabled = pagination.HasNext;

		UIUtil.TrySetActive(leftButton, showDisabledButtons || leftButton.isEnabled);
		UIUtil.TrySetActive(rightButton, showDisabledButtons || rightButton.isEnabled);
	}

	/// <summary>
	/// Example: index 0 of 3 disables left and enables right, and index 2 of 3 disables right. With
	/// maxCount 0 or 1 both arrows are disabled.
	/// </summary>
	public void UpdateByIndex(int index, int maxCount)
	{
		leftButton.isEnabled = index > 0;
		rightButton.isEnabled = index < maxCount - 1;

		UIUtil.TrySetActive(leftButton, showDisabledButtons || leftButton.isEnabled);
		UIUtil.TrySetActive(rightButton, showDisabledButtons || rightButton.isEnabled);
	}

	public void OnClickLeft()
	{
		if (onClickLeft != null)
		{
			onClickLeft();
		}
	}

	public void OnClickRight()
	{
		if (onClickRight != null)
		{
			onClickRight();
		}
	}
}
