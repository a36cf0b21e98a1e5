/*
 * Shows the special or emergency live icon for the chosen live type, and hides the sprite for
 * normal lives.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class LiveTypeSprite : MonoBehaviour
{
	public Live.LiveType LiveType = Live.LiveType.Normal;

	public void UpdateView()
	{
		var sprite = GetComponent<UISprite>();
		switch (LiveType) {
		case Live.LiveType.Normal:
			sprite.enabled = false;
			break;
		case Live.LiveType.Large:
			sprite.spriteName = "icon_live_special";
			sprite.enabled = true;
			break;
		case Live.LiveType.Emergency:
			sprite.spriteName = "icon_live_emergency";
			sprite.enabled = true;
			break;
		}
	}

	public void ChangeType(Live.LiveType liveType)
	{
		LiveType = liveType;
		UpdateView();
	}
}
