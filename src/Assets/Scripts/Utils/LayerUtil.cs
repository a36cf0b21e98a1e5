/*
 * Computes the edges of a GKUILayer's camera view in UI coordinates. The center comes from the
 * camera's local position. The height is the UI root height times the orthographic size, and the
 * width follows the screen aspect ratio. A null layer or camera falls back to the origin, a zoom
 * of 1, or the pixel screen height.
 */
using GameKit;
using UnityEngine;

/// <summary>
/// レイヤー(GKUILayer)のカメラに映る範囲の端の座標(レイヤー内のUI座標)
/// </summary>
public static class LayerUtil
{
    public static float EdgeLeftX(GKUILayer layer)
    {
        return CenterX(layer) - VisibleWidth(layer) * 0.5f;
    }

    public static float EdgeRightX(GKUILayer layer)
    {
        return CenterX(layer) + VisibleWidth(layer) * 0.5f;
    }

    public static float EdgeTopY(GKUILayer layer)
    {
        return CenterY(layer) + VisibleHeight(layer) * 0.5f;
    }

    public static float EdgeBottomY(GKUILayer layer)
    {
        return CenterY(layer) - VisibleHeight(layer) * 0.5f;
    }

    // カメラの高さ(orthographicSize 1 = 画面の高さ)をUI Rootの仮想解像度で表したもの
    private static float VisibleHeight(GKUILayer layer)
    {
        float zoom = 1.0f;
        if (layer != null && layer.LayerCamera != null && layer.LayerCamera.orthographic)
        {
            zoom = layer.LayerCamera.orthographicSize;
        }
        // For example, activeHeight 1136 with orthographicSize 1 gives 1136, and size 0.5 gives
        // 568.
        return ScreenHeight(layer) * zoom;
    }

    private static float VisibleWidth(GKUILayer layer)
    {
        float height = VisibleHeight(layer);
        // For example, a height of 1136 on a 640x1136 screen gives a width of 640. A zero screen
        // height returns the height unchanged.
        return Screen.height > 0 ? height * Screen.width / Screen.height : height;
    }

    private static float CenterX(GKUILayer layer)
    {
        return CameraOffset(layer).x;
    }

    private static float CenterY(GKUILayer layer)
    {
        return CameraOffset(layer).y;
    }

    private static Vector3 CameraOffset(GKUILayer layer)
    {
        if (layer == null || layer.LayerCamera == null)
        {
            return Vector3.zero;
        }
        // This is localPosition, so the center is relative to the camera's parent rather than
        // world space.
        return layer.LayerCamera.transform.localPosition;
    }

    private static float ScreenHeight(GKUILayer layer)
    {
        if (layer != null)
        {
            var root = layer.GetComponentInParent<UIRoot>();
            if (root != null)
            {
                // activeHeight is the root's virtual height. Without a UIRoot, the raw pixel
                // height is used instead.
                return root.activeHeight;
            }
        }
        return Screen.height;
    }
}
