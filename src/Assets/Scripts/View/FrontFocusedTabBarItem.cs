/*
 * Puts body one depth above depthTarget while focused and one below otherwise, so focus decides
 * which widget draws in front.
 */
using UnityEngine;

public class FrontFocusedTabBarItem : TabBarItem
{
	[SerializeField]
	private UIWidget body = null;
	[SerializeField]
	private UIWidget depthTarget = null;

	public override void OnChangeFocus(bool focus)
	{
		if (focus)
		{
			body.depth = depthTarget.depth + 1;
		}
		else
		{
			body.depth = depthTarget.depth - 1;
		}
	}
}
