/*
 * Extends the revival event entity with its nested event info and point bonus count, read in
 * AfterInitialize, and checks the start time against the shared time service.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class RevivalEvent : RevivalEventBase {
	public EventInfo EventInfo { get; private set; }
	public int PointBonusCount { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary) {
		EventInfo = dictionary.ConvertToEntity<EventInfo> (ValueKey.Event);

		PointBonusCount = dictionary.Value<int> (ValueKey.PointBonusCount);
	}

	// 現在時刻が、開始日時を過ぎているなら、true
	public bool IsStarted () {
		DateTime currentTime = Service<TimeService>.SharedInstance.CurrentTime;
		// A start time equal to the current time already counts as started.
		if (this.BeganAt <= currentTime) {
			return true;
		}
		return false;
	}

	class ValueKey {
		public static readonly string Event = "event";
		public static readonly string PointBonusCount = "point_bonus_count";
	}
}
