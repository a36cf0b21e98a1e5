/*
 * Treats a device as needing safe-area handling when its screen's long side divided by its short
 * side is at least 2.
 */
using UnityEngine;

/// <summary>
/// 端末の種類の判定
/// </summary>
public static class DeviceUtil
{
    // これより縦長(長辺/短辺)の端末はノッチなどのセーフエリアを持つ
    private const float SafeAreaAspectRatio = 2.0f;

    /// <summary>
    /// セーフエリアを考慮する必要がある端末(iPhone X 以降のような縦長の画面)かどうか
    /// </summary>
    public static bool IsSafeAreaDevice()
    {
        float longSide = Mathf.Max(Screen.width, Screen.height);
        float shortSide = Mathf.Min(Screen.width, Screen.height);
        if (shortSide <= 0f)
        {
            return false;
        }
        // For example, 2436x1125 gives about 2.17, which is true; 1920x1080 gives about 1.78,
        // which is false. A zero side returns false earlier, which avoids dividing by zero.
        return longSide / shortSide >= SafeAreaAspectRatio;
    }
}
