// Stand-in for NGUI's UIButtonColor (NGUI plug-in): the base of buttons, holding the pressed/hover/disabled state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    // The object whose widgets show the state (this object when none is set).
    public GameObject tweenTarget;

    protected State mState = State.Normal;

    public State state
    {
        get { return mState; }
        set { SetState(value, false); }
    }

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    public virtual void SetState(State state, bool instant)
    {
        mState = state;
    }

    protected GameObject target
    {
        get { return tweenTarget != null ? tweenTarget : gameObject; }
    }
}
