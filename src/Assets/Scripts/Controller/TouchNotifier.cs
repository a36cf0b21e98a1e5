/*
 * Raises OnTouch with a screen position when the left mouse button goes down or the first touch
 * begins, at most once per frame. OnTouch must be assigned before Update runs.
 */
using UnityEngine;

/// <summary>
/// 画面がタッチされた瞬間を検出する
/// </summary>
public class TouchNotifier : MonoBehaviour
{
    /// <summary>
    /// 画面のタッチを検出したことを通知する
    /// </summary>
    /// <param name="position">画面上の座標</param>
    public delegate void VectorDelegate(Vector2 position);

    /// <summary>
    /// このフレームにて画面がタッチされたことを通知するイベント
    /// </summary>
    public VectorDelegate OnTouch;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0)) {
            OnTouch(Input.mousePosition);
        } else if (Input.touchCount > 0) {
            // Only the first touch is checked, so another finger that starts while the first is
            // held is not reported.
            var touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began) {
                OnTouch(touch.position);
            }
        }
    }
}
