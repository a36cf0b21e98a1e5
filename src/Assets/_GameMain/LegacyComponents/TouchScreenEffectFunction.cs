/*
 * Fades a UIRect's alpha up and down on a cosine wave while enabled, restarting each time it is
 * enabled and leaving alpha at 1 when disabled.
 */
using UnityEngine;

/// <summary>
/// 「画面をタップ」の表示をゆっくり点滅させる
/// </summary>
public class TouchScreenEffectFunction : MonoBehaviour
{
    /// <summary>点滅の周期</summary>
    [SerializeField]
    private float period = 1.6f;

    /// <summary>一番薄い時のアルファ</summary>
    [SerializeField]
    private float minAlpha = 0.2f;

    private UIRect rect;
    private float elapsedTime;

    void OnEnable()
    {
        elapsedTime = 0f;
        if (rect == null)
        {
            rect = GetComponent<UIRect>();
        }
    }

    void OnDisable()
    {
        if (rect != null)
        {
            rect.alpha = 1f;
        }
    }

    void Update()
    {
        if (rect == null || period <= 0f)
        {
            return;
        }
        elapsedTime = (elapsedTime + Time.deltaTime) % period;
        // At time 0 the wave is 1 and alpha is 1; at half the period (0.8 s by default) the wave
        // is 0 and alpha is minAlpha, 0.2.
        var wave = 0.5f + 0.5f * Mathf.Cos(2f * Mathf.PI * elapsedTime / period);
        rect.alpha = Mathf.Lerp(minAlpha, 1f, wave);
    }
}
