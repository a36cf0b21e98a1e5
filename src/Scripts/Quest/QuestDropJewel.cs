/*
 * Animates a dropped jewel with 2D physics. StartDrop hides the object and schedules the
 * parameterless overload, which shows it and applies the launch force. FixedUpdate counts landings
 * below a floor 60 units under the start height, bouncing once and stopping on the second landing
 * before calling completion.
 */
using UnityEngine;

public class QuestDropJewel : MonoBehaviour
{
    private bool isDropping = false;
    private float dropHeight = 60f;
    private int boundCount = 0;
    private float maxBoundCount = 2f;
    private Vector2 force = default(Vector2);
    private System.Action completion = null;
    private float forceReduceRatioX = 0.9f;
    private float forceReduceRatioY = 0.9f;
    private bool isLeft = true;
    private float currentTime = 0.0f;

    private Vector2 droppedPosition = default(Vector2);

    public Jewel.Type JewelType { get; set; }
    public int Count { get; set; }
    public int Day { get; set; }

    public void StartDrop(Vector2 force, float delay, System.Action completion)
    {
        isLeft = true;
        this.force = force;
        this.completion = completion;
        isDropping = false;
        boundCount = 0;
        // Only the y of this floor is checked, and it is fixed from the position when StartDrop is
        // called.
        droppedPosition = new Vector2(0f, transform.localPosition.y - dropHeight);
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        gameObject.SetActive(false);

        // Invoke calls by name, so this reaches the private overload below after delay seconds.
        Invoke("StartDrop", delay);
    }

    private void StartDrop()
    {
        gameObject.SetActive(true);
        GetComponent<Rigidbody2D>().AddForce(force);
        isDropping = true;
    }

    private Vector2 ComputeForce()
    {
        if (boundCount <= 1)
        {
            return new Vector2(force.x * forceReduceRatioX, force.y * forceReduceRatioY);
        }
        else
        {
            return new Vector2(force.x * forceReduceRatioX * forceReduceRatioX, force.y * forceReduceRatioY);
        }
    }

    private void FixedUpdate()
    {
        if (!isDropping) return;

        if (GetComponent<Rigidbody2D>().velocity.y < 0f && this.boundCount < maxBoundCount)
        {
            // A landing counts only while falling and below the floor, so the upward phase of a
            // bounce is ignored. With force (-30, 65), the first landing clears velocity and
            // reapplies (-27, 58.5). The second landing sets gravity to zero, stops the body and
            // calls completion.
            bool isBound = this.droppedPosition.y > transform.localPosition.y;
            if (isBound)
            {
                boundCount += 1;

                if (this.boundCount == maxBoundCount)
                {
                    GetComponent<Rigidbody2D>().gravityScale = 0f;
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    isDropping = false;
                    completion();
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                    GetComponent<Rigidbody2D>().AddForce(ComputeForce());
                }
            }
        }
    }
}
