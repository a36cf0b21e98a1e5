/*
 * Opens a modal list popup, fills it with caller-made widgets keyed by string, and returns the
 * tapped key through onSelect before closing the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class PopupSelectListViewer
{
	public static void View(AppPrefabController controller, GameObject listScrollTweenViewPrefab, LayerDefine.LayerDepth layerDepth, string title, Func<ListScrollView, Dictionary<string, UIWidget>> createChoices, string focusKey, Action<string> onSelect)
	{
		var modalView = controller.PresentModalView<ListScrollTweenView>(listScrollTweenViewPrefab, layerDepth);
		modalView.Initialize(title,
			(scrollView) => {
				var widgetList = new List<UIWidget>();
				UIWidget focusWidget = null;
				var choices = createChoices(scrollView);
				foreach (var choice in choices) {
					var widget = choice.Value;
					// The key is stored on the widget, and the click handler reads it back from
					// there.
					var index = ComponentUtil.GetComponent<GameObjectIndex>(widget.gameObject);
					index.Index = choice.Key;

					var listener = TouchEventListener.Get(widget.gameObject);
					// onSelect runs first, then the popup closes.
					listener.onClick += delegate(GameObject gameObject, Vector2 position) {
						if (onSelect != null) {
							onSelect(index.Index);
						}
						if (modalView != null) {
							modalView.Close();
						}
					};
					widgetList.Add(widget);
					// If a key matches focusKey, that widget becomes the initial focus; if none
					// matches, null is passed.
					if (index.Index == focusKey) {
						focusWidget = widget;
					}
				}
				scrollView.Initialize(widgetList, focusWidget);
			});
	}
}
