using UnityEngine;

using GameKit;

public class RevivalEventPeriodDayView : MonoBehaviour {

    /// <summary>
    /// Light gray for days already passed.
    /// </summary>
    private static readonly Color PastColor = new Color(0.8f, 0.8f, 0.8f);

    /// <summary>
    /// Color for future days, also used for the hyphen after today's cell.
    /// </summary>
    private static readonly Color FutureColor = new Color(20f / 255f, 38f / 255f, 85f / 255f);

    [SerializeField]
    UILabel dayLabel;

    [SerializeField]
    UILabel daySuffixLabel;

    [SerializeField]
    UILabel hyphenLabel;

    [SerializeField]
    UISprite current;

    [SerializeField]
    UISprite past;

    /// <summary>
    /// Markers and label effects are reset on each call, so a reused cell keeps nothing from its
    /// previous state; the hyphen label may be absent, hence its null checks.
    /// </summary>
    public void Initialize(int day, bool isCurrent, bool isPast, bool isLast) {
        UIUtil.TrySetActive(current, false);
        UIUtil.TrySetActive(past, false);

        UIUtil.TrySetText(dayLabel, day.ToString());

        dayLabel.effectStyle = UILabel.Effect.None;
        daySuffixLabel.effectStyle = UILabel.Effect.None;
        if (hyphenLabel != null) {
            hyphenLabel.effectStyle = UILabel.Effect.None;
        }

        // isCurrent takes precedence, so a day that is both current and past is drawn as current.
        if (isCurrent) {
            UIUtil.TrySetActive(current, true);
            dayLabel.color = Color.white;
            daySuffixLabel.color = Color.white;
            if (hyphenLabel != null) {
                hyphenLabel.color = FutureColor;
            }
        } else if (isPast) {
            UIUtil.TrySetActive(past, true);
            dayLabel.color = PastColor;
            daySuffixLabel.color = PastColor;
            if (hyphenLabel != null) {
                hyphenLabel.color = PastColor;
            }
        } else {
            dayLabel.color = FutureColor;
            daySuffixLabel.color = FutureColor;
            if (hyphenLabel != null) {
                hyphenLabel.color = FutureColor;
            }
        }

        // The last day of a month shows no trailing hyphen.
        if (isLast) {
            UIUtil.TrySetActive(hyphenLabel, false);
        }
    }
}
