/*
 * Scroll view item that passes itself to the public onClick callback on a tap, and does nothing
 * when no callback is set.
 */
using System;

public class QuestListScrollViewItem : ScrollViewItem
{
	public Action<ScrollViewItem> onClick;

	public void OnClick()
	{
		if (onClick != null)
		{
            onClick(this);
		}
	}
}
