// Stand-in for NGUI's UIButton (NGUI plug-in): runs its onClick list when clicked while enabled, and swaps its sprite by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor, IScreenText, ITouchTarget
{
    // The button whose onClick list is running.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] protected string mNormalSprite = "";
    [SerializeField] protected string mDisabledSprite = "";
    [SerializeField] protected bool mIsEnabled = true;

    private bool mSpriteInitDone;

    // Enabled, and its collider (if it has one) takes touches.
    public override bool isEnabled
    {
        get
        {
            if (!enabled || !mIsEnabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value && mIsEnabled == value) return;
            mIsEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    public string normalSprite
    {
        get
        {
            InitSprite();
            return mNormalSprite;
        }
        set
        {
            InitSprite();
            mNormalSprite = value ?? "";
            if (mState == State.Normal) SetSprite(mNormalSprite);
        }
    }

    public string disabledSprite
    {
        get { return mDisabledSprite; }
        set
        {
            mDisabledSprite = value ?? "";
            if (mState == State.Disabled) SetSprite(mDisabledSprite);
        }
    }

    public override void SetState(State state, bool instant)
    {
        InitSprite();
        base.SetState(state, instant);
        switch (state)
        {
            case State.Disabled: SetSprite(string.IsNullOrEmpty(mDisabledSprite) ? mNormalSprite : mDisabledSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    // Sent by a tap: runs onClick when the button is enabled.
    public virtual void OnClick()
    {
        if (!isEnabled) return;
        UIButton before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = before;
        }
    }

    // A disabled button's object takes no touches, as NGUI turns its collider off (or the button, with no collider).
    public bool TakesTouches
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return mIsEnabled && (col == null || col.enabled);
        }
    }

    public string ScreenText
    {
        get { return isEnabled ? "button enabled" : "button disabled"; }
    }

    private UISprite TargetSprite
    {
        get { return target.GetComponent<UISprite>(); }
    }

    // The sprite's own name is the normal sprite unless one was set.
    private void InitSprite()
    {
        if (mSpriteInitDone) return;
        mSpriteInitDone = true;
        if (!string.IsNullOrEmpty(mNormalSprite)) return;
        UISprite sprite = TargetSprite;
        if (sprite != null) mNormalSprite = sprite.spriteName;
    }

    private void SetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return;
        UISprite sprite = TargetSprite;
        if (sprite != null && sprite.spriteName != name) sprite.spriteName = name;
    }
}
