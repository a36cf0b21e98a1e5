/*
 * Pulses its GameObject without end: each Update starts a one-second scale swell to 1.02 and back
 * unless a pulse is running, with an alpha dip to 0.99 and back alongside.
 */
using GameKit;
using UnityEngine;
using Uween;

public class ChapterEffectFunction : MonoBehaviour
{
    private bool executingFlag;

    private void Update()
    {
        if (executingFlag) return;
        executingFlag = true;
        // The flag is cleared only when the scale-back tween finishes, so the next pulse begins on
        // the first Update after it.
        TweenSXY.Add(gameObject, 0.5f, 1.02f).EaseOutQuad().Then(() => TweenSXY.Add(gameObject, 0.5f, 1f).EaseInQuad().Then(() => executingFlag = false));
		GameKit.TweenA.Add(gameObject, 0.5f, 0.99f).EaseOutQuad().Then(() => GameKit.TweenA.Add(gameObject, 0.5f, 1f).EaseInQuad());      
    }
}
