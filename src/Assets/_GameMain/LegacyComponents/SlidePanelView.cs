/*
 * Swaps one panel for another by moving the current panel from the center anchor to a side anchor
 * while the next panel moves from the opposite side to the center. Both tweens use slideDuration
 * and ease-out-quad. When the incoming slide finishes, the outgoing panel is destroyed and the
 * incoming one becomes current, snapped to center and activated. Only then does the caller's
 * completion run. Initialize must run first so there is a current panel to slide out.
 */
using UnityEngine;

// MEMO: スライドパネルによる画面遷移View
public class SlidePanelView : MonoBehaviour
{
    public enum SlideDirection
    {
        GoLeft,
        GoRight,
    }

    [SerializeField]
    public Transform centerPositionTransform;
    [SerializeField]
    Transform leftPositionTransform;
    [SerializeField]
    Transform rightPositionTransform;
    [SerializeField]
    float slideDuration;
    GameObject currentPanel;

    public void Initialize(GameObject initialPanel)
    {
        SetCurrentPanel(initialPanel);
    }

    /// <summary>
    /// GoLeft sends the current panel to rightPositionTransform and brings nextPanel in from
    /// leftPositionTransform; GoRight mirrors this.
    /// </summary>
    public void GoLeft(GameObject nextPanel, System.Action completion = null)
    {
        StartSlideAnimation(nextPanel, SlideDirection.GoLeft, completion);
    }

    public void GoRight(GameObject nextPanel, System.Action completion = null)
    {
        StartSlideAnimation(nextPanel, SlideDirection.GoRight, completion);
    }

    void StartSlideAnimation(GameObject nextPanel, SlideDirection direction, System.Action completion = null)
    {
        // The slide-out takes no completion because both tweens share slideDuration, so the
        // slide-in callback alone marks the end of the transition.
        SlideOutAnimation(currentPanel, direction);
        SlideInAnimation(nextPanel, direction, () =>
        {
            SetCurrentPanel(nextPanel);
            if (completion != null)
            {
                completion();
            }
        });
    }

    void SlideOutAnimation(GameObject target, SlideDirection direction, System.Action completion = null)
    {
        var srcPosition = centerPositionTransform.localPosition;
        var targetPosition = (direction == SlideDirection.GoLeft) ? rightPositionTransform.localPosition : leftPositionTransform.localPosition;
        TweenXYZ.Add(target, slideDuration, targetPosition)
            .From(srcPosition)
            .EaseOutQuad()
            .Then(() =>
            {
                if (completion != null)
                {
                    completion();
                }
            });
    }

    void SlideInAnimation(GameObject target, SlideDirection direction, System.Action completion = null)
    {
        var srcPosition = (direction == SlideDirection.GoLeft) ? leftPositionTransform.localPosition : rightPositionTransform.localPosition;
        var targetPosition = centerPositionTransform.localPosition;
        TweenXYZ.Add(target, slideDuration, targetPosition)
            .From(srcPosition)
            .EaseOutQuad()
            .Then(() =>
            {
                if (completion != null)
                {
                    completion();
                }
            }
        );
    }

    /// <summary>
    /// Takes ownership of panel: the previous current panel is destroyed, so callers must not keep
    /// using it after a transition.
    /// </summary>
    void SetCurrentPanel(GameObject panel)
    {
        if (currentPanel != null)
        {
            GameObject.Destroy(currentPanel);
            currentPanel = null;
        }
        currentPanel = panel;
        // Snapping to the center anchor leaves the panel exactly in place, wherever the tween
        // stopped.
        currentPanel.transform.localPosition = centerPositionTransform.localPosition;
        currentPanel.SetActive(true);
    }
}
