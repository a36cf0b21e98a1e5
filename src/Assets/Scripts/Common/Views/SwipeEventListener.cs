/*
 * Turns an NGUI press, drag and release into a left or right swipe. A press resets the accumulated
 * drag and OnDrag sums the deltas. On release, the horizontal total must reach threshold and
 * exceed the vertical total. Its sign then picks onSwipeLeft or onSwipeRight, which run only while
 * the component is enabled.
 */
using System;
using UnityEngine;

/// <summary>
/// 横方向のスワイプを受け取るリスナー
/// 指を左へ払うと onSwipeLeft、右へ払うと onSwipeRight を呼ぶ
/// </summary>
public class SwipeEventListener : MonoBehaviour
{
    /// <summary>
    /// スワイプした向き
    /// </summary>
    public enum PositionType
    {
        Left,
        Right,
    }

    /// <summary>
    /// スワイプとみなす横方向の移動量 (スクリーン座標)
    /// </summary>
    [SerializeField]
    private float threshold = 50f;

    private Action onSwipeLeft;
    private Action onSwipeRight;
    private Vector2 dragAmount;
    private bool isPressed;

    public void Initialize(Action onSwipeLeft, Action onSwipeRight)
    {
        this.onSwipeLeft = onSwipeLeft;
        this.onSwipeRight = onSwipeRight;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            isPressed = true;
            dragAmount = Vector2.zero;
            return;
        }
        // A release without a recorded press is ignored.
        if (!isPressed)
        {
            return;
        }
        isPressed = false;
        // Examples with threshold 50: a drag of (-80, 30) is a left swipe, (-80, 90) is rejected
        // as mostly vertical, and (40, 0) is too short.
        if (Mathf.Abs(dragAmount.x) < threshold || Mathf.Abs(dragAmount.x) < Mathf.Abs(dragAmount.y))
        {
            return;
        }
        Swipe(dragAmount.x < 0f ? PositionType.Left : PositionType.Right);
    }

    void OnDrag(Vector2 delta)
    {
        if (isPressed)
        {
            dragAmount += delta;
        }
    }

    private void Swipe(PositionType positionType)
    {
        var action = (positionType == PositionType.Left) ? onSwipeLeft : onSwipeRight;
        if (enabled && action != null)
        {
            action();
        }
    }
}
