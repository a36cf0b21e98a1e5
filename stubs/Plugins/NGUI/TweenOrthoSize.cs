// Stand-in for NGUI's TweenOrthoSize (NGUI plug-in): tweens the orthographic size of the object's camera.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class TweenOrthoSize : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null) mCam = GetComponent<Camera>();
            return mCam;
        }
    }

    public float value
    {
        get
        {
            Camera cam = cachedCamera;
            return cam != null ? cam.orthographicSize : 1f;
        }
        set
        {
            Camera cam = cachedCamera;
            if (cam != null) cam.orthographicSize = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    // Moves the camera's orthographic size from where it is to the given size over the duration.
    public static TweenOrthoSize Begin(GameObject go, float duration, float to)
    {
        TweenOrthoSize comp = Begin<TweenOrthoSize>(go, duration);
        comp.from = comp.value;
        comp.to = to;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
