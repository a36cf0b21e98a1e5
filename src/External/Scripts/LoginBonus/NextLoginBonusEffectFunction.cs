/*
 * Pulses the transform's scale between its Awake scale and maxScale times that scale, and restores
 * the Awake scale on disable.
 */
using UnityEngine;

/// <summary>
/// 次に受け取れるログインボーナスのセルを目立たせる (ゆっくり拡大・縮小を繰り返す)
/// </summary>
public class NextLoginBonusEffectFunction : MonoBehaviour
{
    /// <summary>拡大・縮小の周期</summary>
    [SerializeField]
    private float period = 1.0f;

    /// <summary>一番大きい時の倍率</summary>
    [SerializeField]
    private float maxScale = 1.05f;

    private Vector3 baseScale;
    private float elapsedTime;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    void OnDisable()
    {
        transform.localScale = baseScale;
    }

    void Update()
    {
        if (period <= 0f)
        {
            return;
        }
        elapsedTime = (elapsedTime + Time.deltaTime) % period;
        // The wave starts at 0, so the scale begins at the base size and reaches maxScale (1.05)
        // at half the period, 0.5 s by default.
        var wave = 0.5f - 0.5f * Mathf.Cos(2f * Mathf.PI * elapsedTime / period);
        transform.localScale = baseScale * Mathf.Lerp(1f, maxScale, wave);
    }
}
