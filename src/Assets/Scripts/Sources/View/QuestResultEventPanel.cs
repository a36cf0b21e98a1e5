/*
 * Shows card event results in the serialized view slots, pairing slots and summaries by index.
 * Initialize shows each event's state from before the quest. StartAnimations later updates the
 * same slots with the current state, then asks the parent QuestResultController to show event
 * presents and passes the callback on. Initialize must run first, because StartAnimations reads
 * the summaries and current map stored there. Slots beyond the summary count are hidden, and
 * summaries beyond the slot count get no view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class QuestResultEventPanel : MonoBehaviour {
	[SerializeField]
	private List<QuestResultEventView> eventViews;
	private List<QuestResultEventView> nowCleardEventViews;
	private List<QuestCardEventSummary> cardEventSummaries;
	private Dictionary<int,CardEventInfo> currentCardEventInfoMap = null;

	public void Initialize(List<QuestCardEventSummary> cardEventSummaries, Dictionary<int,CardEventInfo> beforeCardEventInfoMap, Dictionary<int,CardEventInfo> currentCardEventInfoMap)
	{
		this.cardEventSummaries = cardEventSummaries;
		this.currentCardEventInfoMap = currentCardEventInfoMap;

		for (int i = 0; i < eventViews.Count; i++) {
			QuestResultEventView view = eventViews[i];
			if (i < cardEventSummaries.Count) {
				int cardEventId = cardEventSummaries[i].Id;
				// An event missing from the before map passes null to the view instead of failing
				// the lookup.
				CardEventInfo beforeCardEventInfo = beforeCardEventInfoMap.ContainsKey(cardEventId) ? beforeCardEventInfoMap[cardEventId] : null;
				view.Initialize(cardEventSummaries[i], beforeCardEventInfo);
			} else {
				view.gameObject.SetActive(false);
			}
		}
	}

	public void StartAnimations(Action callback)
	{
		for (int i = 0; i < eventViews.Count; i++) {
			QuestResultEventView view = eventViews[i];
			if (i < cardEventSummaries.Count) {
				int cardEventId = cardEventSummaries[i].Id;
				CardEventInfo currentCardEventInfo = currentCardEventInfoMap.ContainsKey (cardEventId) ? currentCardEventInfoMap [cardEventId] : null;
				view.UpdateView(cardEventSummaries[i], currentCardEventInfo);
			}
		}

		var parentController = this.ParentController ();
		var questResultController = parentController as QuestResultController;
		questResultController.ShowEventPresentsView(callback);
	}
}
