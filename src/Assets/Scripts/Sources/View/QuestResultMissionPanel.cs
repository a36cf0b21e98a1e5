/*
 * Shows quest missions in serialized view-model slots, matched to missions by index. When the
 * quest was cleared, a mission that became complete in this run gets only its description and is
 * queued; every other mission is set with its earlier completion state. StartAnimations pops the
 * queued ones in with fade and scale tweens, then hands the callback to the parent's mission
 * presents view. With nothing queued, it just calls the callback. Initialize must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class QuestResultMissionPanel : MonoBehaviour {
	[SerializeField]
	private List<QuestMissionViewModel> missionViewModels;
	private List<QuestMissionViewModel> nowCleardMissionViewModels;
	private Action showPresentViewAction;

	public void Initialize(List<QuestMission> missions, Dictionary<int,bool> beforeCompletedMissionMap, Dictionary<int,bool> currentCompletedMissionMap, bool isClearQuest)
	{
		nowCleardMissionViewModels = new List<QuestMissionViewModel> ();

		int nowMissionCount = 0;
		foreach (var viewModel in missionViewModels) {
			if (nowMissionCount < missions.Count) {
				var mission = missions [nowMissionCount];
				// A mission absent from a map counts as not completed.
				var beforeMissionClear = beforeCompletedMissionMap.ContainsKey (mission.Id) && beforeCompletedMissionMap [mission.Id];
				var currentMissionClear = currentCompletedMissionMap.ContainsKey (mission.Id) && currentCompletedMissionMap [mission.Id];
				if (!beforeMissionClear && currentMissionClear && isClearQuest) {
					viewModel.InitializeDescription (mission);
					nowCleardMissionViewModels.Add (viewModel);
				} else {
					viewModel.Initialize (mission, beforeMissionClear);
				}
			} else {
				viewModel.gameObject.SetActive (false);
			}
			nowMissionCount++;
		}
	}

	public void StartAnimations(Action callback)
	{
		var actionChainManager = ActionChainManager.Create (this.gameObject);
		if (nowCleardMissionViewModels.Count > 0) {
			foreach (QuestMissionViewModel nowCleardMissionViewModel in nowCleardMissionViewModels) {
                var tempModel = nowCleardMissionViewModel;
				actionChainManager.Add (delegate() {
					var gameObj = tempModel.Cleared();
					GameKit.TweenA.Add(gameObj, 0.5f, 1.0f).From(0.0f);
					TweenSXY.Add(gameObj, 0.5f, 1.0f).From(0.0f);
					gameObj.SetActive(true);
				}).Wait (0.2f);
			}
			// After the per-mission waits, a further 0.2 seconds per queued mission pass before
			// presents are requested, for example 0.6 seconds for three.
			actionChainManager.Wait (0.2f * nowCleardMissionViewModels.Count);

			actionChainManager.Add (delegate() {
				var parentController = this.ParentController ();
				var questResultController = parentController as QuestResultController;
				if (questResultController != null) {
					questResultController.ShowMissionPresentsView (callback);
				}
			});
		} else {
			actionChainManager.Add (delegate() {
				callback();
			});
		}
		actionChainManager.Execute();
	}
}
