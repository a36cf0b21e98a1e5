// Stand-in for NGUI's UILabel (NGUI plug-in): a widget showing a text.
using UnityEngine;

/// <summary>
/// Keeps a label's text and styling, and each setter marks the widget changed only when the value
/// really changes; unlike NGUI's label, it wraps, measures and draws no text.
/// </summary>
public class UILabel : UIWidget, IScreenText
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    [SerializeField] protected string mText = "";
    [SerializeField] protected Font mTrueTypeFont;
    [SerializeField] protected int mFontSize = 16;
    [SerializeField] protected FontStyle mFontStyle = FontStyle.Normal;
    [SerializeField] protected NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] protected Effect mEffectStyle = Effect.None;
    [SerializeField] protected Color mEffectColor = Color.black;
    [SerializeField] protected Vector2 mEffectDistance = Vector2.one;
    [SerializeField] protected bool mApplyGradient = false;

    public string text
    {
        get { return mText; }
        set
        {
            string t = value ?? "";
            if (mText == t) return;
            mText = t;
            MarkAsChanged();
        }
    }

    public Font trueTypeFont
    {
        get { return mTrueTypeFont; }
        set
        {
            if (mTrueTypeFont == value) return;
            mTrueTypeFont = value;
            MarkAsChanged();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            int size = Mathf.Clamp(value, 0, 256);
            if (mFontSize == size) return;
            mFontSize = size;
            MarkAsChanged();
        }
    }

    public FontStyle fontStyle
    {
        get { return mFontStyle; }
        set
        {
            if (mFontStyle == value) return;
            mFontStyle = value;
            MarkAsChanged();
        }
    }

    public NGUIText.Alignment alignment
    {
        get { return mAlignment; }
        set
        {
            if (mAlignment == value) return;
            mAlignment = value;
            MarkAsChanged();
        }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set
        {
            if (mEffectStyle == value) return;
            mEffectStyle = value;
            MarkAsChanged();
        }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set
        {
            if (mEffectColor == value) return;
            mEffectColor = value;
            MarkAsChanged();
        }
    }

    public Vector2 effectDistance
    {
        get { return mEffectDistance; }
        set
        {
            if (mEffectDistance == value) return;
            mEffectDistance = value;
            MarkAsChanged();
        }
    }

    public bool applyGradient
    {
        get { return mApplyGradient; }
        set
        {
            if (mApplyGradient == value) return;
            mApplyGradient = value;
            MarkAsChanged();
        }
    }

    /// <summary>
    /// This stub only falls back to the TrueType font's material, whereas NGUI's label checks its
    /// bitmap font first.
    /// </summary>
    public override Material material
    {
        get
        {
            if (mMat != null) return mMat;
            return mTrueTypeFont != null ? mTrueTypeFont.material : null;
        }
        set { base.material = value; }
    }

    public string ScreenText
    {
        get { return string.IsNullOrEmpty(mText) ? null : mText; }
    }
}
