/*
 * Adds time checks to an event. Each check reads the current time from the shared TimeService and
 * compares it with the event's timestamps. AfterInitialize also reads a ranking restriction flag,
 * and two asset codes are looked up in AssetCodeMap.
 */
using System.Collections;
using GameKit;
using System;

public class EventInfo : EventBase
{
	public string BackgroundAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Background); } }
	public bool RankingRestricted { get; private set; }
	public string BgmAssetCode { get { return AssetCodeMap.AssetCode (AssetCodeKey.Bgm); } }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		RankingRestricted = dictionary.Value<bool> (ValueKey.RankingRestricted);
	}

	public bool IsFinished()
	{
		// The comparison is strict, so at exactly EndedAt the event does not yet count as
		// finished.
		return EndedAt < Service<TimeService>.SharedInstance.CurrentTime;
	}

	public bool IsDisplayFinished()
	{
		return DisplayFinishedAt < Service<TimeService>.SharedInstance.CurrentTime;
	}

	public bool IsWithin()
	{
		DateTime time = Service<TimeService>.SharedInstance.CurrentTime;
		// Both ends are inclusive, and the upper bound is DisplayFinishedAt rather than EndedAt,
		// so an event that has ended but is still on display counts as within.
		if (BeganAt <= time && time <= DisplayFinishedAt) {
			return true;
		} else {
			return false;
		}
	}

	protected class ValueKey
	{
		public static readonly string RankingRestricted = "ranking_restricted?";
	}

	private class AssetCodeKey
	{
		public static readonly string Background = "background";
		public static readonly string Bgm = "bgm";
	}
}
