/*
 * Counts alternating taps on a left and a right area and reports each new count through onCountUp.
 * A tap counts only when it switches sides from the previous tap, and repeated taps on the same
 * side add nothing. The focus widgets highlight the side expected next.
 */
using System;
using UnityEngine;

public class YowapedaTrainingGameTouchView : PlainView
{
    [SerializeField]
    UIWidget leftWidget;

    [SerializeField]
    UIWidget rightWidget;

    [SerializeField]
    UIWidget tapLeftFocus;

    [SerializeField]
    UIWidget tapLeftUnfocus;

    [SerializeField]
    UIWidget tapRightFocus;

    [SerializeField]
    UIWidget tapRightUnfocus;

    Action<int> onCountUp;

    int currentCount;

    bool isLeftTouch;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaTrainingGameTouchView");
        }
    }

    public void Initialize(Action<int> onCountUp)
    {
        this.onCountUp = onCountUp;

        currentCount = 0;
        // Starting as if the right side was tapped last makes the first counted tap a left one, so
        // a first right tap scores nothing.
        isLeftTouch = false;

        var leftButton = ComponentUtil.GetComponent<TouchEventListener>(leftWidget.gameObject);
        leftButton.onClick += (_go, _pos) =>
        {
            OnClickLeft();
        };

        var rightButton = ComponentUtil.GetComponent<TouchEventListener>(rightWidget.gameObject);
        rightButton.onClick += (_go, _pos) =>
        {
            OnClickRight();
        };

        UpdateView();
    }

    void OnClickLeft()
    {
        // For example, taps left, left, right give counts 1 and then 2, because the second left is
        // ignored.
        if (isLeftTouch == false)
        {
            currentCount += 1;
            // onCountUp is called without a null check, so Initialize needs a non-null action.
            onCountUp(currentCount);
        }

        isLeftTouch = true;
        UpdateView();
    }

    void OnClickRight()
    {
        if (isLeftTouch == true)
        {
            currentCount += 1;
            onCountUp(currentCount);
        }

        isLeftTouch = false;
        UpdateView();
    }

    void UpdateView()
    {
        GameKit.UIUtil.TrySetActive(tapLeftFocus.gameObject, !isLeftTouch);
        GameKit.UIUtil.TrySetActive(tapLeftUnfocus.gameObject, isLeftTouch);
        GameKit.UIUtil.TrySetActive(tapRightFocus.gameObject, isLeftTouch);
        GameKit.UIUtil.TrySetActive(tapRightUnfocus.gameObject, !isLeftTouch);
    }
}
