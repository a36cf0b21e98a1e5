/*
 * Renders a raid live from up to three sources: the base Live, the ongoing RaidLive or a
 * RaidLiveHistory. Each is set through a SetEntity overload that stores it and rebinds. Binding
 * fills the Live's name, type icons and image when a Live is present. It then fills either the
 * RaidLive's points, achievement percentage, gauge and remaining points, or, when there is no
 * RaidLive, the history's level and escape time. Once escapedAt holds a time, the countdown is
 * shown at once. The object's CallBackPerInterval is then set to rerun UpdateLimitTime with
 * Interval 1, which also drives the finish-soon marker and the label color.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class RaidLiveViewModel : EntityViewModel
{
    [SerializeField]
    UILabel Id;
    [SerializeField]
    UILabel Name;
    [SerializeField]
    UILabel NameOneLine;
    [SerializeField]
    UILabel Description;
    [SerializeField]
    UILabel CardId;
    [SerializeField]
    UILabel IdolTypeId;
    [SerializeField]
    UILabel BeganAt;
    [SerializeField]
    UILabel EndedAt;
    [SerializeField]
    IdolTypeSprite IdolTypeSprite;
    [SerializeField]
    UITexture Image;
    [SerializeField]
    LiveTypeSprite liveTypeSprite;
	[SerializeField]
	UILabel CurrentPt;
    [SerializeField]
    UILabel DiscoveredAt;
    [SerializeField]
    UILabel EscapedAt;
    [SerializeField]
    UILabel FirstAppealUserId;
    [SerializeField]
    UILabel Level;
    [SerializeField]
    UILabel MaxPt;
	[SerializeField]
	UILabel LimitTime;
	[SerializeField]
	UILabel AchievementRatio;
	[SerializeField]
	UILabel RemainPoint;
	[SerializeField]
	UISprite AchievementGauge;
    [SerializeField]
    UIProgressBar AchievementProgress;
	[SerializeField]
	UISprite FinishSoon;

    /// <summary>
    /// The default value means no countdown. The field keeps its value across binds, so a later
    /// bind that doesn't set it keeps the earlier time.
    /// </summary>
    DateTime escapedAt = default(DateTime);
    /// <summary>
    /// Nothing here assigns this field, so it holds 0. The finish-soon state then applies while the
    /// interval's Hours component is 0 or less.
    /// </summary>
    public readonly int soonFinishHour;

    public RaidLive RaidLive{ get; private set; }
    public Live Live{ get; private set; }
    public RaidLiveHistory RaidLiveHistory { get; private set; }

    public void SetEntity(RaidLive raidLive)
    {
        this.RaidLive = raidLive;
        // RaidLive is stored before this nested call, so both this bind and the next one include
        // the raid fields.
        this.SetEntity(raidLive.Live);
        BindDataToView();
    }

    public void SetEntity(Live live)
    {
        this.Live = live;
        BindDataToView();
    }

    public void SetEntity(RaidLiveHistory raidLiveHistory)
    {
        this.RaidLiveHistory = raidLiveHistory;
        BindDataToView();
    }

    protected override void BindDataToView()
    {
        if (Live != null)
        {
            GameKit.UIUtil.TrySetText(Name, this.Live.Name);
            GameKit.UIUtil.TrySetText(NameOneLine, this.Live.NameOneLine);
            GameKit.UIUtil.TrySetText(Description, this.Live.Description);

            if (this.IdolTypeSprite != null)
            {
                switch (this.Live.IdolType)
                {
                    case IdolType.Dance:
                        IdolTypeSprite.ChangeType(global::IdolTypeSprite.SpriteType.IconTypeDance);
                        break;
                    case IdolType.Vocal:
                        IdolTypeSprite.ChangeType(global::IdolTypeSprite.SpriteType.IconTypeVocal);
                        break;
                    case IdolType.Perf:
                        IdolTypeSprite.ChangeType(global::IdolTypeSprite.SpriteType.IconTypePerformance);
                        break;
                }
            }
            if (liveTypeSprite != null)
            {
                liveTypeSprite.ChangeType(Live.LiveTypeValue);
            }
            Image.SetTextureFromAsset(AssetDictionary, this.Live.LiveListTextureAssetCode);
        }

        if (RaidLive != null)
        {
            GameKit.UIUtil.TrySetText(CurrentPt, this.RaidLive.CurrentPt);
            GameKit.UIUtil.TrySetText(DiscoveredAt, this.RaidLive.DiscoveredAt.ToString());
            GameKit.UIUtil.TrySetText(FirstAppealUserId, this.RaidLive.FirstAppealUserId);
            GameKit.UIUtil.TrySetText(Level, string.Format(AppLocalization.Dictionary.LiveLevelFormat, this.RaidLive.Level));
            GameKit.UIUtil.TrySetText(MaxPt, this.RaidLive.MaxPt);
			// Float division: 750 of 1000 gives 0.75. A MaxPt of 0 gives infinity or NaN, not an
			// exception.
			float ratio = (float)this.RaidLive.CurrentPt / (float)this.RaidLive.MaxPt;
			if (AchievementGauge != null)
			{
				// Floored, so a ratio of 0.999 shows as 99%.
				int percent = Mathf.FloorToInt(ratio * (float)100);
				GameKit.UIUtil.TrySetText(AchievementRatio, string.Format("{0}%", percent));

				if(Live != null)
				{
					this.AchievementGauge.spriteName = this.GetGaugeSpriteName(Live.IdolType);	
				}
			}

			if (AchievementProgress != null)
			{
				AchievementProgress.value = ratio;
			}

			// For example, a MaxPt of 1000 and a CurrentPt of 750 leave 250, shown
			// number-formatted.
			int RatioRemainPoint = this.RaidLive.MaxPt - this.RaidLive.CurrentPt;
			GameKit.UIUtil.TrySetText(RemainPoint, string.Format(AppLocalization.Dictionary.LiveRemainPointFormat, TextUtil.NumberFormat(RatioRemainPoint)));
            GameKit.UIUtil.TrySetText(EscapedAt, this.RaidLive.EscapedAt.ToString());

            // A finished live shows the fixed finish text and hides the marker. escapedAt is not
            // changed in this branch.
            if (this.RaidLive.IsFinished)
            {
                LimitTime.SetText(AppLocalization.Dictionary.LiveFinish);
                this.FinishSoon.TrySetActive(false);
            }
            else
            {
				this.escapedAt = this.RaidLive.EscapedAt;
			}
        }
		else if (RaidLiveHistory != null)
		{
			GameKit.UIUtil.TrySetText(Level, string.Format(AppLocalization.Dictionary.LiveLevelFormat, this.RaidLiveHistory.Level));
			GameKit.UIUtil.TrySetText(EscapedAt, this.RaidLiveHistory.EscapedAt.ToString());

			this.escapedAt = this.RaidLiveHistory.EscapedAt;
		}

	    if (escapedAt != default(DateTime))
	    {
		    // Called once directly so the label is current before the first interval callback.
		    UpdateLimitTime();
		    var cpic = ComponentUtil.GetComponent<CallBackPerInterval>(gameObject);
		    cpic.Interval = 1f;
		    cpic.Callback = UpdateLimitTime;
		    cpic.Doing = true;
	    }
    }

	void UpdateLimitTime()
	{
		if (escapedAt != default(DateTime))
        {
            // Remaining time is measured against the TimeService clock. Zero or a negative value
            // shows the finish text instead of a countdown.
            TimeSpan interval = escapedAt - GameKit.Service<TimeService>.SharedInstance.CurrentTime;
            if (interval.TotalSeconds > 0)
            {
                // Passes the Hours, Minutes and Seconds components. For example, 1h 05m 09s left
                // yields 1, 5 and 9.
                LimitTime.SetText(string.Format(AppLocalization.Dictionary.LiveLimitTime, interval.Hours, interval.Minutes, interval.Seconds));
            }
            else
            {
                LimitTime.SetText(AppLocalization.Dictionary.LiveFinish);
            }

            if (interval.Hours <= soonFinishHour)
            {
				this.FinishSoon.TrySetActive(true);
            }
            else
            {
				this.FinishSoon.TrySetActive(false);
            }

			if (LimitTime != null)
			{
				// Matches the threshold above: red at or below soonFinishHour, black above it.
				if (interval.Hours > soonFinishHour)
				{
					LimitTime.color = Color.black;
				}
				else
				{
					LimitTime.color = Color.red;
				}
			}
        }
	}

	/// <summary>
	/// Dance, Vocal and Perf each map to a gauge sprite; any other type returns string.Empty.
	/// </summary>
	private string GetGaugeSpriteName(IdolType idolType)
	{
		switch (idolType)
		{
            case IdolType.Dance: return "9s_gauge_live_red";
            case IdolType.Vocal: return "9s_gauge_live_blue";
            case IdolType.Perf:  return "9s_gauge_live_yellow";
		}

		return string.Empty;
	}
}
