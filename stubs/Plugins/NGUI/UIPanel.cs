// Stand-in for NGUI's UIPanel (NGUI plug-in): a group of widgets with its own alpha, depth and clip region.
using UnityEngine;

public class UIPanel : UIRect
{
    public enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
        ConstrainButDontClip,
    }

    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Clipping mClipping = Clipping.None;
    [SerializeField] protected Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] protected Vector2 mClipSoftness = new Vector2(4f, 4f);
    [SerializeField] protected Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        // Setting depth doesn't re-sort any panel list here, unlike NGUI, which sorts its panels
        // by depth when the value changes.
        set { mDepth = value; }
    }

    public Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    // Centre (x, y) and size (z, w) of the clip region before the clip offset.
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    public float width
    {
        get { return GetViewSize().x; }
    }

    public float height
    {
        get { return GetViewSize().y; }
    }

    // Size of the visible area: the clip region's size when clipping, else the screen in UI units.
    public Vector2 GetViewSize()
    {
        if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
        return UIRoot.GetScreenSizeInUnits(transform);
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 size = GetViewSize();
            float cx = mClipOffset.x;
            float cy = mClipOffset.y;
            if (mClipping != Clipping.None)
            {
                cx += mClipRange.x;
                cy += mClipRange.y;
            }
            float x0 = cx - size.x * 0.5f;
            float y0 = cy - size.y * 0.5f;
            float x1 = x0 + size.x;
            float y1 = y0 + size.y;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }
}
