/*
 * Draws a number with one sprite per digit, from sprites named img_num_0 to img_num_9. Values too
 * large for the sprites are capped at all nines. SetTween counts from 0 up to the score by
 * redrawing through Set on each tween step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Uween;
using GameKit;

public class ShootingGameScoreView : MonoBehaviour {

    // === Serialize Fields ===

    [SerializeField]
    private List<UISprite> digits;

    [SerializeField]
    private bool zeroFilling;

    // === Methods ===

    public void Set (int score) {
    	score = CounterLimitedScore(score);
        int i = 0;
        foreach (UISprite digit in digits) {
            int num = score % 10;
            if (zeroFilling || num != 0 || i == 0 || score > 0) {
                digit.spriteName = string.Format("img_num_{0}", score % 10);
            } else {
                digit.spriteName = string.Empty;
            }
            score /= 10;
            ++i;
        }
    }

    // === Methods ===

    public void SetTween(float duration, int score, Action completion) {
        // The tween starts at 0 and ends at the capped score. The completion runs after the last
        // step.
        TweenScore.Add(this.gameObject, duration, CounterLimitedScore(score)).From(0).Then(delegate() {
            if (completion != null) {
                completion();
            }
        });
    }

    private int CounterLimitedScore(int score) {
        // With 3 digit sprites the cap is 10³ − 1 = 999.
        int maxScore = (int)Mathf.Pow(10.0f, digits.Count) - 1;
        return Mathf.Min(score, maxScore);
    }

    // === Classes ===

    private class TweenScore : TweenIntValue {

        // === Static Methods ===

        public static TweenScore Add(GameObject g, float duration, int to) {
            return TweenIntValue.Add<TweenScore>(g, duration, to);
        }

        // === Fields ===

        private int rawValue;

        // === Overrides ===

        public override int value {
            get { return rawValue; }
            set {
                rawValue = value;
                // Each tween step redraws the digits through Set.
                GetComponent<ShootingGameScoreView>().Set(rawValue);
            }
        }
    }
}
