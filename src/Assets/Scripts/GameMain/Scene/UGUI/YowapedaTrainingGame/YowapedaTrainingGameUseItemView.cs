/*
 * Lets the player choose how many items to use, from 1 up to the number held, and passes the
 * choice to onClickStart. With no items the count is 0, the plus and minus buttons get no
 * long-press handlers, and the start button is disabled and greyed. The labels and the enabled
 * state of the plus and minus buttons are refreshed from the count after every change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class YowapedaTrainingGameUseItemView : TweenView
{
    [SerializeField]
    UILabel countLabel;

    [SerializeField]
    UILabel useCountLabel;

    [SerializeField]
    UILabel rateLabel;

    [SerializeField]
    UIButton increaseButton;

    [SerializeField]
    UIButton decreaseButton;

    [SerializeField]
    GameObject hasItemMessage;

    [SerializeField]
    GameObject noItemMessage;

    [SerializeField]
    UIButton startButton;

    [SerializeField]
    UILabel startButtonLabel;

    int count;
    int maxCount;

    Action<int> onClickStart;

    public Action OnClickRule;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaTrainingGameUseItemView");
        }
    }

    public void Initialize(int maxCount, Action<int> onClickStart)
    {
        // The default choice is one item whenever any are held.
        this.count = 1;
        this.maxCount = maxCount;
        this.onClickStart = onClickStart;

        if (maxCount > 0)
        {
            GameKit.UIUtil.TrySetActive(hasItemMessage, true);
            GameKit.UIUtil.TrySetActive(noItemMessage, false);

            // These handlers reuse the start and repeat intervals of the card level-up buttons.
            SetLongPress(increaseButton.gameObject, OnClickIncrease);
            SetLongPress(decreaseButton.gameObject, OnClickDecrease);
        }
        else
        {
            count = 0;

            GameKit.UIUtil.TrySetActive(hasItemMessage, false);
            GameKit.UIUtil.TrySetActive(noItemMessage, true);

            startButton.isEnabled = false;
            startButtonLabel.color = new Color(0.8f, 0.8f, 0.8f);
            startButtonLabel.effectStyle = UILabel.Effect.None;
        }
        UpdateView();
    }

    void UpdateView()
    {
        GameKit.UIUtil.TrySetText(countLabel, count);
        GameKit.UIUtil.TrySetText(useCountLabel, string.Format(AppLocalization.Dictionary.CollaboEventYowapedaTrainingGameUseItemCountWithUnit, count));
        GameKit.UIUtil.TrySetText(rateLabel, string.Format(AppLocalization.Dictionary.CollaboEventYowapedaTrainingGameDistanceRateWithUnit, count));

        // Plus is enabled below maxCount and minus above 1. For example, with maxCount 3 and count
        // 3 only minus is active, and with maxCount 0 both stay off.
        increaseButton.isEnabled = count < maxCount;
        decreaseButton.isEnabled = count > 1;
    }

    void SetLongPress(GameObject target, Action onPress)
    {
        var trigger = NGUITools.AddMissingComponent<TouchEventListenerPerInterval>(target);
        trigger.Initialize(CardLevelUpView.levelButtonTapStartInterval, CardLevelUpView.levelButtonTapInterval, onPress);
    }

    public void OnClickIncrease()
    {
        // These guards repeat the button limits because the long-press handlers call these methods
        // directly.
        if (count < maxCount)
        {
            count++;
            UpdateView();
        }
    }

    public void OnClickDecrease()
    {
        if (count > 1)
        {
            count--;
            UpdateView();
        }
    }

    public void OnClickRuleButton()
    {
        if (OnClickRule != null)
        {
            OnClickRule();
        }
    }

    public void OnClickStart()
    {
        // Passes the current count, which is 0 when no items are held.
        if (onClickStart != null)
        {
            onClickStart(count);
        }
    }
}
