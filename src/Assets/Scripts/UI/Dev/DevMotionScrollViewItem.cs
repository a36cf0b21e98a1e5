/*
 * Scroll list entry that shows a motion name and passes it to the click callback; each Initialize
 * call adds another click handler.
 */
using GameKit;
using UnityEngine;

public class DevMotionScrollViewItem : MonoBehaviour
{
	[SerializeField]
	private UILabel text;

	public void Initialize(string motionName, System.Action<string> onClick)
	{
		var el = TouchEventListener.Get(this.gameObject);
		el.onClick += (go, pos) =>
		{
			if (onClick != null) onClick(motionName);
		};

		UIUtil.TrySetText(this.text, motionName);
	}
}
