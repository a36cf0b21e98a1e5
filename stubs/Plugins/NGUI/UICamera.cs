// Stand-in for NGUI's UICamera (NGUI plug-in): marks a camera as drawing UI and holds the current touch.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    // One mouse button or finger: where it is and what it touches.
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
    }

    // Every enabled UI camera, in the order they were enabled.
    public static readonly List<UICamera> list = new List<UICamera>();

    // The touch being handled (an idle one outside events).
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    // World position of the last hit.
    public static Vector3 lastWorldPosition = Vector3.zero;

    private static Camera mCurrentCamera;

    // The camera of the event being handled, else the camera of the first enabled UI camera.
    public static Camera currentCamera
    {
        get
        {
            if (mCurrentCamera != null) return mCurrentCamera;
            foreach (UICamera ui in list)
            {
                if (ui != null && ui.cachedCamera != null) return ui.cachedCamera;
            }
            return null;
        }
        set { mCurrentCamera = value; }
    }

    public Camera cachedCamera
    {
        get { return GetComponent<Camera>(); }
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }
}
