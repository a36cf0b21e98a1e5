/*
 * Shrinks the object to 95% of its first-seen scale while it is pressed and tweens it back on
 * release, each change over 0.05 seconds. The scale is captured on the first press. OnDisable and
 * OnDestroy snap it back to that scale if the object is left pressed.
 */
using UnityEngine;

/// <summary>
/// ボタンを押している間だけ少し縮め、離すと元の大きさに戻す
/// </summary>
public class ButtonEffectFunction : MonoBehaviour
{
    private static readonly float pressedScale = 0.95f;
    private static readonly float duration = 0.05f;

    private Vector3 originalScale;
    private bool hasOriginalScale;
    private bool isPressed;

    void OnPress(bool pressed)
    {
        // Repeated messages with the same press state are ignored, so the tween runs once per
        // change.
        if (!enabled || pressed == isPressed)
        {
            return;
        }
        if (!hasOriginalScale)
        {
            originalScale = transform.localScale;
            hasOriginalScale = true;
        }
        isPressed = pressed;
        // Only the x component of the captured scale is used as the tween target.
        var scale = pressed ? originalScale.x * pressedScale : originalScale.x;
        TweenSXY.Add(gameObject, duration, scale);
    }

    void OnDisable()
    {
        Restore();
    }

    void OnDestroy()
    {
        Restore();
    }

    private void Restore()
    {
        if (hasOriginalScale && isPressed)
        {
            transform.localScale = originalScale;
        }
        isPressed = false;
    }
}
