/*
 * Runs a one-shot hop for a mini character. Jump plays the Perf motion once, moves the object 100
 * local units below where it stands, attaches a Rigidbody2D and pushes it upward. FixedUpdate
 * watches the local y rise above the saved spot and then fall back below it. At that point it
 * removes the rigidbody and this component and calls the jump callback. Jump needs Initialize
 * first, because it uses the stored view and name.
 */
using System;
using UnityEngine;


public class LiveExtraGameCharacterPositionControl : MonoBehaviour
{
    private MiniCharacterView characterView;
    private string name;

    private Vector3 targetPosition;
    private bool jumping;
    private bool upStage;
    private Action onFinishJump;

    public void Initialize(MiniCharacterView characterView, string name)
    {
        this.characterView = characterView;
        this.name = name;
    }

    /// <summary>
    /// onFinishAnimation fires when the motion ends and onFinishJump fires when the physics arc
    /// lands, so the two can complete in either order.
    /// </summary>
    public void Jump(Action onFinishJump, Action onFinishAnimation)
    {
        this.onFinishJump = onFinishJump;
        characterView.PlayOnce(name, MiniCharacterView.MotionType.Perf, 1, _ =>
        {
            onFinishAnimation();
        }, 10);
        // The current local position is saved as the landing point before the downward offset is
        // applied.
        targetPosition = transform.localPosition;
        transform.localPosition = targetPosition + new Vector3(0, -100, 0);
        jumping = true;
        upStage = false;
        var rigidbody = NGUITools.AddMissingComponent<Rigidbody2D>(gameObject);
        rigidbody.AddForce(new Vector2(0, 145));
    }

    void FixedUpdate()
    {
        if (jumping == false)
        {
            return;
        }
        // The object starts below the target, so without this latch the "below target" check
        // further down would end the jump on the first physics step.
        if (transform.localPosition.y > targetPosition.y)
        {
            upStage = true;
        }
        if (upStage)
        {
            if (transform.localPosition.y < targetPosition.y)
            {
                jumping = false;
                Destroy(gameObject.GetComponent<Rigidbody2D>());
                // Destroying this component runs OnDestroy, which snaps the object back to
                // targetPosition and removes any overshoot below it.
                Destroy(this);
                onFinishJump();
            }
        }
    }

    private void OnDestroy()
    {
        transform.localPosition = targetPosition;
    }
}
