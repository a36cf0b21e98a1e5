// Stand-in for NGUI's UIProgressBar (NGUI plug-in): a 0..1 value shown by a foreground widget, with change events.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UIProgressBar : MonoBehaviour, IScreenText
{
    public enum FillDirection
    {
        LeftToRight,
        RightToLeft,
        BottomToTop,
        TopToBottom,
    }

    public delegate void OnDragFinished();

    // The bar whose onChange list is running.
    public static UIProgressBar current;

    public OnDragFinished onDragFinished;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;
    [SerializeField] protected float mValue = 1f;

    public UIWidget foregroundWidget
    {
        get { return mFG; }
        set
        {
            if (mFG == value) return;
            mFG = value;
            ForceUpdate();
        }
    }

    public UIWidget backgroundWidget
    {
        get { return mBG; }
        set { mBG = value; }
    }

    public FillDirection fillDirection
    {
        get { return mFill; }
        set
        {
            if (mFill == value) return;
            mFill = value;
            ForceUpdate();
        }
    }

    // The value, 0..1; a change runs onChange with current set to this bar.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            // Here a change made while any bar's onChange is running updates the bar without
            // running this bar's onChange. In NGUI, the nested bar runs its own onChange too.
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
            ForceUpdate();
        }
    }

    // Alpha of the bar's widgets.
    public float alpha
    {
        get
        {
            if (mFG != null) return mFG.alpha;
            if (mBG != null) return mBG.alpha;
            return 1f;
        }
        set
        {
            if (mFG != null) mFG.alpha = value;
            if (mBG != null) mBG.alpha = value;
        }
    }

    // Shows the value on the foreground widget: a filled sprite's fill, else its drawn region.
    public virtual void ForceUpdate()
    {
        if (mFG == null) return;
        UIBasicSprite sprite = mFG as UIBasicSprite;
        // A Filled foreground only gets its fillAmount in this stub. NGUI also sets that sprite's
        // fill direction and invert flag to match the bar's direction.
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = mValue;
            return;
        }
        switch (mFill)
        {
            case FillDirection.LeftToRight: mFG.drawRegion = new Vector4(0f, 0f, mValue, 1f); break;
            case FillDirection.RightToLeft: mFG.drawRegion = new Vector4(1f - mValue, 0f, 1f, 1f); break;
            case FillDirection.BottomToTop: mFG.drawRegion = new Vector4(0f, 0f, 1f, mValue); break;
            case FillDirection.TopToBottom: mFG.drawRegion = new Vector4(0f, 1f - mValue, 1f, 1f); break;
        }
    }

    public string ScreenText
    {
        get { return "value:" + value.ToString("F2", CultureInfo.InvariantCulture); }
    }
}
