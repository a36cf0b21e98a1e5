// Stand-in for NGUI's UIBasicSprite (NGUI plug-in): the common part of sprites and textures (type, fill).
using UnityEngine;

/// <summary>
/// Holds the sprite type, fill direction and a fill amount clamped to 0..1, marking the widget
/// changed only on real changes; unlike NGUI, it builds no geometry from them.
/// </summary>
public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1f;

    public virtual Type type
    {
        get { return mType; }
        set
        {
            if (mType == value) return;
            mType = value;
            MarkAsChanged();
        }
    }

    public FillDirection fillDirection
    {
        get { return mFillDirection; }
        set
        {
            if (mFillDirection == value) return;
            mFillDirection = value;
            MarkAsChanged();
        }
    }

    // Filled part, 0..1.
    public float fillAmount
    {
        get { return mFillAmount; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mFillAmount == v) return;
            mFillAmount = v;
            MarkAsChanged();
        }
    }
}
