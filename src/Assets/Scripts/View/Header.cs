/*
 * Sets the header labels; parentTitle is optional, and after its text changes its anchors are
 * refreshed at once.
 */
using UnityEngine;

public class Header : MonoBehaviour
{
	[SerializeField]
	private UILabel parentTitle;
	[SerializeField]
	private UILabel title;

	public void SetParentTitle(string text)
	{
		if (parentTitle != null)
		{
			parentTitle.text = text;
			parentTitle.UpdateAnchors();
		}
	}

	public void SetTitle(string title)
	{
		GameKit.UIUtil.TrySetText(this.title, title);
	}
}
