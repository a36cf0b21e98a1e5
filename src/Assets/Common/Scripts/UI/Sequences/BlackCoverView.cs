/*
 * Fades a cover widget's alpha over time with a coroutine, where 1 is opaque and 0 is clear.
 * Starting a fade stops any running one and sets the start alpha at once. The completion runs
 * after the final alpha is applied.
 */
using System;
using System.Collections;
using UnityEngine;

public class BlackCoverView : PlainView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Common/BlackCoverView"); }
    }

    [SerializeField] private UIWidget cover;

    /// <summary>
    /// Holds the running fade so a new fade can stop it.
    /// </summary>
    private Coroutine fadeCoroutine;

    // 不透明にする
    public void FadeIn(float duration, Action completion)
    {
        Fade (duration, 0.0f, 1.0f, completion);
    }

    // 透明にする
    public void FadeOut(float duration, Action completion)
    {
        Fade (duration, 1.0f, 0.0f, completion);
    }

    public void Fade(float duration, float fromAlpha, float toAlpha, Action completion)
    {
        if (fadeCoroutine != null) {
            // A stopped fade never runs its completion.
            StopCoroutine (fadeCoroutine);
        }
        // The start alpha is applied before the first frame, so a fade-in from 0 never shows the
        // previous alpha.
        SetAlpha (fromAlpha);
        fadeCoroutine = StartCoroutine (FadeCoroutine (duration, fromAlpha, toAlpha, completion));
    }

    private IEnumerator FadeCoroutine(float duration, float fromAlpha, float toAlpha, Action completion)
    {
        var elapsed = 0.0f;
        // With duration 0 the loop is skipped and the completion runs in the same call. A 0.5
        // second fade at 60 fps takes about 30 frames.
        while (elapsed < duration) {
            yield return null;
            elapsed += Time.deltaTime;
            // elapsed/duration can pass 1 on the last frame; Lerp clamps it.
            SetAlpha (Mathf.Lerp (fromAlpha, toAlpha, duration > 0.0f ? elapsed / duration : 1.0f));
        }
        // The final alpha is set exactly, whatever the frame timing.
        SetAlpha (toAlpha);
        fadeCoroutine = null;
        if (completion != null) {
            completion ();
        }
    }

    private void SetAlpha(float alpha)
    {
        if (cover != null) {
            cover.alpha = alpha;
        }
    }
}
