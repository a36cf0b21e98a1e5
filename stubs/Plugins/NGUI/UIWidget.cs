// Stand-in for NGUI's UIWidget (NGUI plug-in): a sized, coloured, pivoted rectangle with a depth.
using System;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Material mMat;

    // Part of the widget that is drawn (x0, y0, x1, y1 in 0..1); progress bars narrow it.
    public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

    [NonSerialized] protected int mChangeCount;

    public Color color
    {
        get { return mColor; }
        set
        {
            if (mColor == value) return;
            mColor = value;
            MarkAsChanged();
        }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set
        {
            if (mColor.a == value) return;
            mColor.a = value;
            MarkAsChanged();
        }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            mPivot = value;
            MarkAsChanged();
        }
    }

    // Relative position of the pivot inside the rectangle: (0, 0) bottom-left, (1, 1) top-right.
    public Vector2 pivotOffset
    {
        get { return GetPivotOffset(mPivot); }
    }

    public virtual int minWidth { get { return 2; } }

    public virtual int minHeight { get { return 2; } }

    public int width
    {
        get { return mWidth; }
        set
        {
            int w = Math.Max(value, minWidth);
            if (mWidth == w) return;
            mWidth = w;
            MarkAsChanged();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int h = Math.Max(value, minHeight);
            if (mHeight == h) return;
            mHeight = h;
            MarkAsChanged();
        }
    }

    public int depth
    {
        get { return mDepth; }
        set
        {
            if (mDepth == value) return;
            mDepth = value;
            MarkAsChanged();
        }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    public virtual Material material
    {
        get { return mMat; }
        set
        {
            if (mMat == value) return;
            mMat = value;
            MarkAsChanged();
        }
    }

    public virtual Texture mainTexture
    {
        get
        {
            Material mat = material;
            return mat != null ? mat.mainTexture : null;
        }
        // This setter throws NotSupportedException here, where NGUI's UIWidget throws
        // NotImplementedException; the shader setter below does the same.
        set { throw new NotSupportedException(GetType().Name + " has no settable main texture"); }
    }

    public virtual Shader shader
    {
        get
        {
            Material mat = material;
            return mat != null ? mat.shader : null;
        }
        set { throw new NotSupportedException(GetType().Name + " has no settable shader"); }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Places the widget so that its rectangle starts at (x, y) in the parent's space and has the given size.
    public void SetRect(float x, float y, float width, float height)
    {
        Vector2 offset = pivotOffset;
        float px = Mathf.Lerp(x, x + width, offset.x);
        float py = Mathf.Lerp(y, y + height, offset.y);
        Transform t = transform;
        t.localPosition = new Vector3(Mathf.Round(px), Mathf.Round(py), t.localPosition.z);
        SetDimensions(Mathf.RoundToInt(width), Mathf.RoundToInt(height));
    }

    // Rounds the position to whole units and resets the scale; textures also take their texture's size.
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 pos = t.localPosition;
        t.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 scale = t.localScale;
        t.localScale = new Vector3(scale.x < 0f ? -1f : 1f, scale.y < 0f ? -1f : 1f, 1f);
    }

    /// <summary>
    /// In this stub a change only bumps mChangeCount. NGUI's UIWidget also flags the widget so that
    /// its panel rebuilds the draw calls, so nothing here redraws.
    /// </summary>
    public virtual void MarkAsChanged()
    {
        mChangeCount++;
    }

    internal static Vector2 GetPivotOffset(Pivot pivot)
    {
        float x = 0.5f;
        float y = 0.5f;
        if (pivot == Pivot.TopLeft || pivot == Pivot.Left || pivot == Pivot.BottomLeft) x = 0f;
        else if (pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight) x = 1f;
        if (pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight) y = 0f;
        else if (pivot == Pivot.TopLeft || pivot == Pivot.Top || pivot == Pivot.TopRight) y = 1f;
        return new Vector2(x, y);
    }
}
