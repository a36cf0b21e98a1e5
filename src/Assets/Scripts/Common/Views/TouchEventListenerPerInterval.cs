/*
 * Repeats an action while the object is held down. A press starts a timer, and Update fires the
 * action once elapsed time reaches startInterval and again after each interval. Release, Disable
 * and OnDisable clear the held state. Initialize re-enables the listener and also clears the held
 * state.
 */
using System;
using UnityEngine;

/// <summary>
/// 押し続けている間、一定間隔で処理を呼び続けるリスナー (長押しでの連続送り)
/// 押してから startInterval 秒後に一度呼び、以後 interval 秒ごとに呼ぶ
/// 押した瞬間のタップは呼ばない (タップは通常のクリックで処理する)
/// </summary>
public class TouchEventListenerPerInterval : MonoBehaviour
{
    private float startInterval;
    private float interval;
    private Action action;

    private bool isEnabled = true;
    private bool isPressed;
    private float elapsed;
    private float nextTime;

    /// <param name="startInterval">押してから最初に呼ぶまでの秒数</param>
    /// <param name="interval">以後呼ぶ間隔 (秒)</param>
    /// <param name="action">呼ぶ処理</param>
    public void Initialize(float startInterval, float interval, Action action)
    {
        this.startInterval = startInterval;
        this.interval = interval;
        this.action = action;
        isEnabled = true;
        isPressed = false;
    }

    public void Enable()
    {
        isEnabled = true;
    }

    /// <summary>
    /// 無効にする (押している途中なら止める)
    /// </summary>
    public void Disable()
    {
        isEnabled = false;
        isPressed = false;
    }

    void OnPress(bool pressed)
    {
        // A press message that arrives while disabled also clears isPressed.
        if (!pressed || !isEnabled || !enabled)
        {
            isPressed = false;
            return;
        }
        isPressed = true;
        elapsed = 0f;
        nextTime = startInterval;
    }

    void OnDisable()
    {
        isPressed = false;
    }

    void Update()
    {
        if (!isPressed || !isEnabled || action == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        // The loop catches up after a long frame. Example: startInterval 0.5, interval 0.1 and
        // elapsed jumping to 0.75 fire at 0.5, 0.6 and 0.7, which makes three calls. isPressed is
        // rechecked because the action may call Disable.
        while (isPressed && elapsed >= nextTime)
        {
            // The 0.01 floor means a zero or negative interval still lets the loop end.
            nextTime += Mathf.Max(interval, 0.01f);
            action();
        }
    }
}
