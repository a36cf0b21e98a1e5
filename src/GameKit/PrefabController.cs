/*
 * Base for prefab-built controllers that are ready at once: OnWillAppear reports Completed
 * synchronously, and OnAppear and OnDisappear do nothing unless a subclass overrides them.
 */
using System;

namespace GameKit
{
	/// <summary>
	/// Prefabから生成されるController
	/// Prefabは派生クラスの static PrefabDirPath / PrefabName で決まる
	/// </summary>
	public abstract class PrefabController : Controller
	{
		public override void OnWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
		{
			completion(ControllerTransitionStatus.Completed);
		}

		public override void OnAppear()
		{
		}

		public override void OnDisappear()
		{
		}
	}
}
