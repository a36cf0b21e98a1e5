// Stand-in for NGUI's UIRect (NGUI plug-in): the base of widgets and panels; anchors are kept but not applied.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // One side of an anchor: the target and its relative/absolute offsets. Kept, never applied.
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    // Alpha of this rect (a widget's colour alpha, a panel's own alpha).
    public abstract float alpha { get; set; }

    // Corners in the rect's own space: bottom-left, top-left, top-right, bottom-right.
    public abstract Vector3[] localCorners { get; }

    // The same corners in world space.
    public virtual Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            Transform t = transform;
            for (int i = 0; i < corners.Length; i++) corners[i] = t.TransformPoint(corners[i]);
            return corners;
        }
    }

    // The camera that draws this rect: the nearest camera up the hierarchy, else the main camera.
    public Camera anchorCamera
    {
        get
        {
            // The camera is found through the hierarchy here, unlike NGUI, which takes the camera
            // that draws this object's layer.
            for (Transform t = transform; t != null; t = t.parent)
            {
                Camera cam = t.GetComponent<Camera>();
                if (cam != null) return cam;
            }
            return Camera.main;
        }
    }

    public void SetAnchor(GameObject go, float left, int leftOffset, float bottom, int bottomOffset,
        float right, int rightOffset, float top, int topOffset)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, left, leftOffset);
        bottomAnchor.Set(t, bottom, bottomOffset);
        rightAnchor.Set(t, right, rightOffset);
        topAnchor.Set(t, top, topOffset);
    }

    // Anchors are not applied by the stand-in.
    public void UpdateAnchors() { }
}
