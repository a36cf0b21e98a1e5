/*
 * Reports its appearing transition as completed at once, then on appearing runs a chain of two
 * empty tasks through TaskChainService.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;
using System;

public class UnitTestDriverController:AppPrefabController
{
	[SerializeField] private string TargetControllerName;
	[SerializeField] private MonoBehaviour parameter;
	public override void onWillAppear (ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		completion (ControllerTransitionStatus.Completed);
	}

	public override void onAppear ()
	{
		// TaskQueue yields a dictionary that maps each action to a float; it is filled here and
		// then handed to DoTaskChain.
		Dictionary<Action,float> taskList = Service<TaskChainService>.SharedInstance.TaskQueue ();

		taskList.Add (() => {
		}
		,0.1f);

		taskList.Add (() => {
		}
		,0f);

		Service<TaskChainService>.SharedInstance.DoTaskChain (taskList);
	}
}
