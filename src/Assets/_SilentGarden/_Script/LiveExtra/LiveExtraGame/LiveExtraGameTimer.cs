/*
 * Counts down a fixed number of seconds, showing the remaining time as a whole-number label, a
 * gauge fill, and a sprite and color chosen by how much time is left. Initialize sets the limit
 * and time-up callback and draws the full gauge; StartTimer resets and runs it; Update advances
 * time each frame and fires onTimeUp once when the limit is reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LiveExtraGameTimer : MonoBehaviour
{
    [SerializeField]
    private UILabel countLabel;
    [SerializeField]
    private UISlider gauge;
    [SerializeField]
    private UISprite gaugeSprite;

    /// <summary>
    /// Indexed by whole seconds left, from 0 (red) upward. With five entries, limitSeconds can be
    /// at most 4, because at the start the index equals limitSeconds.
    /// </summary>
    private static readonly List<string> GaugeSpriteNames = new List<string>()
    {
        "9s_encore_gauge_red",
        "9s_encore_gauge_orange",
        "9s_encore_gauge_lime",
        "9s_encore_gauge_blue",
        "9s_encore_gauge_blue",
    };

    private static readonly List<Color> NumberColors = new List<Color>()
    {
        new Color(240 / 255f, 66 / 255f, 66 / 255f),
        new Color(236 / 255f, 158 / 255f, 3 / 255f),
        new Color(84 / 255f, 184 / 255f, 63 / 255f),
        new Color(11 / 255f, 83 / 255f, 103 / 255f),
        new Color(11 / 255f, 83 / 255f, 103 / 255f),
    };

    private int limitSeconds;
    private Action onTimeUp;
    private bool isRunning;
    private float currentTime;

    public void Initialize(int limitSeconds, Action onTimeUp)
    {
        this.limitSeconds = limitSeconds;
        this.onTimeUp = onTimeUp;

        currentTime = 0;
        UpdateView();
    }

    /// <summary>
    /// Example with limit 4 and 1.3 s elapsed: 2.7 s remain, index 2 selects lime, the label shows
    /// 3 by rounding up, and the gauge is at 2.7 / 4 = 0.675. Remaining time is clamped at 0, so
    /// index 0 is used at time-up.
    /// </summary>
    private void UpdateView()
    {
        var timeLimit = Mathf.Max(limitSeconds - currentTime, 0);
        var index = Mathf.FloorToInt(timeLimit);
        gauge.value = timeLimit / limitSeconds;
        gaugeSprite.spriteName = GaugeSpriteNames[index];
        countLabel.text = Mathf.CeilToInt(timeLimit).ToString();
        countLabel.color = NumberColors[index];
    }

    public void StartTimer()
    {
        currentTime = 0;
        UpdateView();

        isRunning = true;
    }

    public void StopTimer()
    {
        isRunning = false;
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }

        // The limit is checked before adding time, so onTimeUp fires on the frame after time runs
        // out. Clearing isRunning keeps it from firing again.
        if (currentTime < limitSeconds)
        {
            currentTime += Time.deltaTime;
            UpdateView();
        }
        else
        {
            StopTimer();

            if (onTimeUp != null)
            {
                onTimeUp();
            }
        }
    }
}
