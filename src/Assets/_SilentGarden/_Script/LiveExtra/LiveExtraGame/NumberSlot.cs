/*
 * Plays a row of digit animations for a score, one per decimal digit of point. Each digit appears
 * after a short stagger, and all are destroyed together once the last wait ends, before completion
 * runs. Calling Initialize again destroys the previous digits and disables the previous chain,
 * cancelling a run still in progress.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class NumberSlot : MonoBehaviour
{
    /// <summary>
    /// Wait after each digit appears. Digits past the fourth reuse the last value, 0.2 s.
    /// </summary>
    private static readonly List<float> NumberDelays = new List<float>()
    {
        0.0f,
        0.1f,
        0.1f,
        0.2f,
    };

    private SsMotionView ssMotionView;

    private List<GameObject> animations;

    private GameKit.ActionChainManager actionChain;

    public void Initialize(Script_SpriteStudio_Root prefab, SsMotionView ssMotionView, Vector3 position, Vector3 digitPositionDiff, int point, Action completion)
    {
        Clear();

        // Digit count is floor(log10(point)) + 1: 345 gives floor(2.54) + 1 = 3. The count is only
        // meaningful for point of at least 1.
        var digit = Mathf.FloorToInt(Mathf.Log10(point)) + 1;
        for (var i = 0; i < digit; i++)
        {
            // The loop counter is copied because the lambda runs later, after the loop has
            // finished. A for loop shares one variable across iterations.
            var index = i;
            actionChain.Add(() =>
            {
                animations.Add(ssMotionView.PlayLoop(prefab, position + digitPositionDiff * index));
            });
            if (i < NumberDelays.Count)
            {
                actionChain.Wait(NumberDelays[i]);
            }
            else
            {
                actionChain.Wait(NumberDelays[NumberDelays.Count - 1]);
            }
        }

        actionChain.Add(() =>
        {
            foreach (var animation in animations)
            {
                Destroy(animation);
            }
        });

        actionChain.Add(completion);
        actionChain.Execute();
    }

    private void Clear()
    {
        if (animations != null)
        {
            foreach (var animation in animations)
            {
                if (animation != null)
                {
                    Destroy(animation);
                }
            }
        }

        if (actionChain != null)
        {
            actionChain.Disable();
        }
        animations = new List<GameObject>();
        actionChain = ActionChainManager.Create(gameObject);
    }
}
