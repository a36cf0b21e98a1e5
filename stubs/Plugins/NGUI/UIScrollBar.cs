// Stand-in for NGUI's UIScrollBar (NGUI plug-in): a slider whose bar covers barSize of its length.
using UnityEngine;

public class UIScrollBar : UISlider
{
    [SerializeField] protected float mSize = 1f;

    // Part of the length the bar covers, 0..1.
    public float barSize
    {
        get { return mSize; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mSize == v) return;
            mSize = v;
            ForceUpdate();
        }
    }

    // The scroll position; the same as value.
    public float scrollValue
    {
        get { return value; }
        set { this.value = value; }
    }

    // The bar covers barSize of the length, placed by the value along the free part.
    public override void ForceUpdate()
    {
        if (mFG == null) return;
        float start = (1f - mSize) * value;
        float end = start + mSize;
        switch (mFill)
        {
            case FillDirection.LeftToRight: mFG.drawRegion = new Vector4(start, 0f, end, 1f); break;
            case FillDirection.RightToLeft: mFG.drawRegion = new Vector4(1f - end, 0f, 1f - start, 1f); break;
            case FillDirection.BottomToTop: mFG.drawRegion = new Vector4(0f, start, 1f, end); break;
            case FillDirection.TopToBottom: mFG.drawRegion = new Vector4(0f, 1f - end, 1f, 1f - start); break;
        }
    }
}
