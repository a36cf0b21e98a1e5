/*
 * Finds the nearest AppPrefabController by walking up from a component's transform. If none is
 * found, or the component is null, it returns AppApplication.RootController.
 */
using UnityEngine;

public static class MonoBehaviourExtensions
{
	/// <summary>
	/// 親をたどって最も近いControllerを返す(無ければ表示中のRootController)
	/// </summary>
	public static AppPrefabController ParentController(this MonoBehaviour monoBehaviour)
	{
		if (monoBehaviour != null)
		{
			for (var current = monoBehaviour.transform; current != null; current = current.parent)
			{
				var controller = current.GetComponent<AppPrefabController>();
				if (controller != null)
				{
					return controller;
				}
			}
		}
		return AppApplication.RootController;
	}
}
