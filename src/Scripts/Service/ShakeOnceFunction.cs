/*
 * Shakes its GameObject's local position with random offsets that shrink linearly to zero, then
 * restores the position and removes itself. amount and time are static and read only in Awake, so
 * set them before adding the component.
 */
using UnityEngine;

/// <summary>
/// 付けた GameObject を一度だけ揺らし、終わったら元の位置に戻して自身を外す
/// 揺れ幅と時間は付ける前に static で指定する
/// </summary>
public class ShakeOnceFunction : MonoBehaviour
{
    /// <summary>揺れ幅 (ローカル座標)</summary>
    public static Vector3 amount = new Vector3(10.0f, 10.0f);

    /// <summary>揺れる時間 (秒)</summary>
    public static float time = 0.5f;

    private Vector3 shakeAmount;
    private float duration;
    private float elapsed;
    private Vector3 originalPosition;

    void Awake()
    {
        shakeAmount = amount;
        duration = time;
        originalPosition = transform.localPosition;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            transform.localPosition = originalPosition;
            Destroy(this);
            return;
        }
        // 時間とともに揺れ幅を小さくする
        var rate = 1f - elapsed / duration;
        // For example, with time 0.5 and elapsed 0.25, rate is 0.5, so offsets stay within ±5 on x
        // and y for the default amount.
        transform.localPosition = originalPosition + new Vector3(
            Random.Range(-shakeAmount.x, shakeAmount.x) * rate,
            Random.Range(-shakeAmount.y, shakeAmount.y) * rate,
            Random.Range(-shakeAmount.z, shakeAmount.z) * rate);
    }

    void OnDestroy()
    {
        // Restores the position even when the component is destroyed before the shake ends.
        transform.localPosition = originalPosition;
    }
}
