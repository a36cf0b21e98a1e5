/*
 * One time-type button for a background. It is locked, selectable or current depending on whether
 * the background has that time type and the user owns it. Initialize clears its earlier handler
 * and listener, so it can be called again on the same button. Clicks route through the onSelect
 * field, whose value depends on the state found. A locked button sends an unlock-condition
 * request, an owned one calls the caller's handler, and the current one does nothing.
 */
using System;
using UnityEngine;

public class BackgroundSelectTimeTypeButton : MonoBehaviour
{
	[SerializeField]
	private UISprite nowSetting;

	[SerializeField]
	private UISprite lockSprite;

	private Action<Background, Background.TimeType> onSelect;

	public void Initialize(Background background, Background.TimeType timeType, UserBackground userBackground, int backgroundIdSelected, Background.TimeType timeTypeSelected, System.Collections.Generic.Dictionary<string, Asset> assets, Action<Background, Background.TimeType> onSelect)
	{
		this.onSelect = null;
		TouchEventListener touchEventListener = TouchEventListener.Get(base.gameObject);
		// Assigned rather than added to, so earlier listeners are dropped.
		touchEventListener.onClick = null;
		GameKit.UIUtil.TrySetActive(nowSetting, isVisible: false);
		GameKit.UIUtil.TrySetActive(lockSprite, isVisible: true);
		// A background without this time type gets no listener and no lock, leaving an inert
		// button.
		if (background.HasTimeType(timeType))
		{
			touchEventListener.onClick += delegate
			{
				if (this.onSelect != null)
				{
					this.onSelect(background, timeType);
				}
			};
			// Default for a time type the user does not have: the click sends an unlock-condition
			// request.
			this.onSelect = delegate
			{
				UnlockConditionUtil.SendRequestAndShowDialog(new UnlockCondition
				{
					TypeId = 8
				}, this.ParentController());
			};
			NGUITools.AddMissingComponent<ButtonEffectFunction>(base.gameObject);
			// Unlocked when the user owns the background and this is its default time type or one
			// of its owned sub time types.
			if (userBackground != null && (background.DefaultTimeType == timeType || userBackground.SubTimeTypes.Contains(timeType)))
			{
				GameKit.UIUtil.TrySetActive(lockSprite, isVisible: false);
				NGUITools.AddMissingComponent<PlayAudio>(base.gameObject).Type = PlayAudio.AudioType.SmallTransition;
				this.onSelect = onSelect;
				if (background.Id == backgroundIdSelected && timeType == timeTypeSelected)
				{
					GameKit.UIUtil.TrySetActive(nowSetting, isVisible: true);
					// The current choice loses its press effect and click sound, and onSelect is
					// cleared so clicking it does nothing.
					UnityEngine.Object.Destroy(GetComponent<ButtonEffectFunction>());
					UnityEngine.Object.Destroy(GetComponent<PlayAudio>());
					this.onSelect = null;
				}
			}
		}
		else
		{
			GameKit.UIUtil.TrySetActive(lockSprite, isVisible: false);
		}
	}
}
