/*
 * Hides the listed UI objects and covers the screen with a modal PlainView. A click on that view's
 * layer shows the objects again and closes it.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class UIVisibleSwitcher : MonoBehaviour
{
    [SerializeField]
    List<GameObject> uiObjects;

    PlainView touchView;

    public void OnClickHideUI()
    {
        // While the overlay reference is set, further hide requests are ignored.
        if(touchView != null)
        {
            return;
        }

        foreach(var uiObject in uiObjects)
        {
            UIUtil.TrySetActive(uiObject, false);
        }

        touchView = this.ParentController().PresentModalView<PlainView>(PlainView.Prefab);
        TouchEventListener listener = TouchEventListener.Get(touchView.Layer.gameObject);
        listener.onClick += (_go, _pos) =>
        {
            foreach(var uiObject in uiObjects)
            {
                UIUtil.TrySetActive(uiObject, true);
            }

            if(touchView != null)
            {
                touchView.Close();
            }
        };
    }
}
